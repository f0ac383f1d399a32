/*
 * A MonoBehaviour that declares no members and so defines no behaviour.
 */
using UnityEngine;

public class HelpView : MonoBehaviour
{
}
