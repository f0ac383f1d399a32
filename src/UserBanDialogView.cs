/*
 * A Unity component with no fields or methods of its own, carrying only what MonoBehaviour
 * provides.
 */
using UnityEngine;

public class UserBanDialogView : MonoBehaviour
{
}
