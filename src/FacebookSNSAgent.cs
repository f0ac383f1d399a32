/*
 * An empty Unity component with nothing declared beyond MonoBehaviour.
 */
using UnityEngine;

public class FacebookSNSAgent : MonoBehaviour
{
}
