/*
 * An empty MonoBehaviour that declares no members of its own.
 */
using UnityEngine;

public class CastleEnterStateView : MonoBehaviour
{
}
