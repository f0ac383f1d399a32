using UnityEngine;

/// <summary>
/// The screen where the player spends the points won by levelling up (PlayerInfo.points); shown as
/// "module_points_dispatch" and as the popup "module_points_dispatch_popup".
/// </summary>
public class PointDispatchView : MonoBehaviour
{
}
