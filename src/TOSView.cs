/*
 * A Unity component that declares nothing itself; it carries only MonoBehaviour's inherited
 * members.
 */
using UnityEngine;

public class TOSView : MonoBehaviour
{
}
