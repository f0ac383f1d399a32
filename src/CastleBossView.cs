/*
 * A MonoBehaviour with an empty body, holding no state or logic.
 */
using UnityEngine;

public class CastleBossView : MonoBehaviour
{
}
