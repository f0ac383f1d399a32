using UnityEngine;

public class CastleWorldMapView : MonoBehaviour
{
	/// <summary>
	/// Set once the castle map is built; cleared when loading ends so that it is built again.
	/// </summary>
	public static bool bCreatedCastle = false;
}
