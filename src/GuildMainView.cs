/*
 * A component class with an empty body and no Unity callbacks.
 */
using UnityEngine;

public class GuildMainView : MonoBehaviour
{
}
