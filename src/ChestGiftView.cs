/*
 * Declares an empty MonoBehaviour that can be attached to a game object.
 */
using UnityEngine;

public class ChestGiftView : MonoBehaviour
{
}
