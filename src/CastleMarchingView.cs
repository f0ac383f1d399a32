/*
 * A MonoBehaviour class with no fields, methods or event handlers.
 */
using UnityEngine;

public class CastleMarchingView : MonoBehaviour
{
}
