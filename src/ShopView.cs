using UnityEngine;

public class ShopView : MonoBehaviour
{
}
