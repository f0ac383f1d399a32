using UnityEngine;

public class PlayerFightingPanelView : MonoBehaviour
{
}
