/*
 * A MonoBehaviour declaring no members; it holds no state or behaviour.
 */
using UnityEngine;

public class GuildJoinView : MonoBehaviour
{
}
