using UnityEngine;

public class UseItemPromptView : MonoBehaviour
{
}
