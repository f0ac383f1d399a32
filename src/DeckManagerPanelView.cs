/*
 * Declares an empty MonoBehaviour type with no fields, methods or Unity callbacks.
 */
using UnityEngine;

public class DeckManagerPanelView : MonoBehaviour
{
}
