/*
 * An empty Unity component that holds no data and handles nothing.
 */
using UnityEngine;

public class FriendRewardsView : MonoBehaviour
{
}
