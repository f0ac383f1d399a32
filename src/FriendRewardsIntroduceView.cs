/*
 * An empty Unity component that adds nothing to MonoBehaviour's behaviour.
 */
using UnityEngine;

public class FriendRewardsIntroduceView : MonoBehaviour
{
}
