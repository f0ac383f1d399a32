/*
 * A MonoBehaviour that declares nothing, adding no state or behaviour.
 */
using UnityEngine;

public class BeginnerOfferView : MonoBehaviour
{
}
