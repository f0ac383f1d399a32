using UnityEngine;

// Copy from DataInterface (friendrewards.py).
public enum FriendRewardsCollectState
{
	/// <summary>
	/// Numbering starts at 1 so values match the server codes 1 to 3.
	/// </summary>
	CANNOT_COLLECT = 1,
	COLLECTED = 2,
	CAN_COLLECT = 3
}
