using UnityEngine;

// Copy from DataInterface (friendrewards.py).
public enum FriendRewardsInputState
{
	/// <summary>
	/// Zero is the default, so an unset value reads as not input.
	/// </summary>
	NOT_INPUT = 0,	// Means this is Input button.
	ALREADY_INPUT = 1
}
