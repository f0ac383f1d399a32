using UnityEngine;

/// <summary>
/// The side tool bar of the main scene.
/// </summary>
public class ToolBarPanelView : MonoBehaviour
{
}
