/*
 * An empty MonoBehaviour whose class declares no fields, methods or handlers.
 */
using UnityEngine;

public class BossListPanelView : MonoBehaviour
{
}
