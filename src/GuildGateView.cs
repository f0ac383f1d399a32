/*
 * A Unity component class whose body declares no members at all.
 */
using UnityEngine;

public class GuildGateView : MonoBehaviour
{
}
