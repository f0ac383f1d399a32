// UI kit stand-in (NGUI): a sprite atlas; it only stands for the art that sprites name, nothing is drawn.
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
}
