// Fabric audio stand-in: the manager, which logs the audio groups loaded into its hierarchy.
using UnityEngine;

namespace Fabric
{
	public class FabricManager
	{
		private static FabricManager _instance;

		public static FabricManager Instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = new FabricManager();
				}
				return _instance;
			}
		}

		public void LoadAsset(GameObject asset, string parentPath)
		{
			Debug.Log("Fabric: load " + asset.name + " into " + parentPath);
		}
	}
}
