// Google Play services stand-in (Play Games quests): logs each call and returns.
using UnityEngine;

namespace PrivetorLab.Social
{
	public class KGoogleService
	{
		private static KGoogleService instance;

		public static KGoogleService getInstance()
		{
			if (instance == null)
			{
				instance = new KGoogleService();
			}
			return instance;
		}

		public void ClaimQuestReward(string questId)
		{
			Debug.Log("KGoogleService.ClaimQuestReward: " + questId);
		}
	}
}
