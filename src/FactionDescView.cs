/*
 * An empty Unity component that declares no fields, methods or callbacks.
 */
using UnityEngine;

public class FactionDescView : MonoBehaviour
{
}
