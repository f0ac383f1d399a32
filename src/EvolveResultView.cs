using UnityEngine;

public class EvolveResultView : MonoBehaviour
{
}
