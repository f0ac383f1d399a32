/*
 * A Unity component that declares no fields or methods.
 */
using UnityEngine;

public class PVPResultViewNew : MonoBehaviour
{
}
