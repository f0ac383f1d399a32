/*
 * An empty Unity component; FTEMediator takes it as its tutorial view.
 */
using UnityEngine;

public class FTEContextView : MonoBehaviour
{
}
