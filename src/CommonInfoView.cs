/*
 * Declares an attachable component type whose body is empty.
 */
using UnityEngine;

public class CommonInfoView : MonoBehaviour
{
}
