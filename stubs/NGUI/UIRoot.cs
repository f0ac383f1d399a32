// UI kit stand-in (NGUI): the root of a UI tree, one UI unit a screen pixel.
using UnityEngine;

public class UIRoot : MonoBehaviour
{
    public static int screenWidth
    {
        get { return Screen.width; }
    }

    public static int screenHeight
    {
        get { return Screen.height; }
    }

    /// <summary>Sends a message to every object under every UI root.</summary>
    public static void Broadcast(string funcName, object param)
    {
        foreach (UIRoot root in FindObjectsOfType(typeof(UIRoot)))
        {
            root.BroadcastMessage(funcName, param, SendMessageOptions.DontRequireReceiver);
        }
    }
}
