using UnityEngine;

public class BossFightingPanelView : MonoBehaviour
{
}
