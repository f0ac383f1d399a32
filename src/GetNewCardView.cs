/*
 * An empty Unity component that declares no members of its own.
 */
using UnityEngine;

public class GetNewCardView : MonoBehaviour
{
}
