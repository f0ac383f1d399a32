/*
 * An empty Unity component with no fields, methods or event handlers.
 */
using UnityEngine;

public class GiftBoxView : MonoBehaviour
{
}
