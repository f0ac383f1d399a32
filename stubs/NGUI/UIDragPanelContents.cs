// UI kit stand-in (NGUI): marks an object whose drags scroll the draggable panel above it; drags are not simulated, so it holds nothing.
using UnityEngine;

public class UIDragPanelContents : MonoBehaviour
{
}
