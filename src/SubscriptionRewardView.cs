/*
 * A Unity component with no members of its own, so it carries only what MonoBehaviour provides.
 */
using UnityEngine;

public class SubscriptionRewardView : MonoBehaviour
{
}
