/*
 * An empty Unity component carrying no state or logic of its own.
 */
using UnityEngine;

public class FactionView : MonoBehaviour
{
}
