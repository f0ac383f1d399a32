/*
 * An empty MonoBehaviour component that defines no fields or methods itself.
 */
using UnityEngine;

public class CardDetailView : MonoBehaviour
{
}
