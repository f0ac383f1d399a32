/*
 * A MonoBehaviour that declares no fields, methods or event handlers.
 */
using UnityEngine;

public class GuildCreateView : MonoBehaviour
{
}
