using UnityEngine;

public class BuyMultiItemView : MonoBehaviour
{
}
