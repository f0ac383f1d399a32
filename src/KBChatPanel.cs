/*
 * A Unity component that declares no fields or methods.
 */
using UnityEngine;

public class KBChatPanel : MonoBehaviour
{
}
