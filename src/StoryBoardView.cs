/*
 * A Unity component that declares no fields or methods, so it carries only what MonoBehaviour
 * itself provides.
 */
using UnityEngine;

public class StoryBoardView : MonoBehaviour
{
}
