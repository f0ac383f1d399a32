/*
 * An empty Unity component with no members beyond those of MonoBehaviour.
 */
using UnityEngine;

public class GachaAniView : MonoBehaviour
{
}
