// UI kit stand-in (NGUI): the camera that turns touches into the messages NGUI sends (OnSelect, OnPress, OnClick, OnInput, OnDrag, OnDrop).
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class UICamera : MonoBehaviour
{
    public class MouseOrTouch
    {
        public Vector2 pos;
        public GameObject current;
    }

    static GameObject mSelected;
    const float DragStep = 10f;

    public static UICamera current;
    public static Camera currentCamera;
    public static MouseOrTouch currentTouch;
    public static int currentTouchID = -1;
    public static RaycastHit lastHit;

    public Camera cachedCamera
    {
        get { return GetComponent<Camera>(); }
    }

    /// <summary>The object that has the keyboard focus; changing it sends OnSelect(false) to the old one and OnSelect(true) to the new one.</summary>
    public static GameObject selectedObject
    {
        get { return mSelected; }
        set
        {
            if (mSelected == value) return;
            GameObject old = mSelected;
            mSelected = value;
            Notify(old, "OnSelect", false);
            Notify(value, "OnSelect", true);
        }
    }

    public static void Notify(GameObject go, string funcName, object obj)
    {
        if (go != null && go.activeInHierarchy) go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>Drops a touch in progress; a tap's touch ends within Tap, so none is left to drop.</summary>
    public static void RemoveTouch(int id)
    {
    }

    /// <summary>
    /// A tap on go, as this camera sends it for a touch that goes down and up on the object: it becomes
    /// the selected object, then gets OnPress(true), OnPress(false) and OnClick. Refused (false) when go
    /// is not active, when its collider is disabled, when UI cameras exist and none is enabled, or when a
    /// collider over the whole screen (a modal mask) lies in front of go (the camera looks along +z): NGUI's
    /// raycast hits that one. Smaller colliders are not weighed, as no widget here has its laid-out size.
    /// </summary>
    public static bool Tap(GameObject go)
    {
        if (!Touch(go)) return false;
        selectedObject = go;
        Notify(go, "OnPress", true);
        Notify(go, "OnPress", false);
        Notify(go, "OnClick", null);
        return true;
    }

    /// <summary>Taps an input field, then types text into it as the keyboard does (OnInput; "\n" submits).</summary>
    public static bool Type(GameObject go, string text)
    {
        if (!Tap(go)) return false;
        Notify(go, "OnInput", text);
        return true;
    }

    /// <summary>
    /// A drag of go onto another object, as this camera sends it for a touch that goes down on go, moves to
    /// onto at most DragStep screen pixels a frame and is let go there: go becomes the selected object and
    /// gets OnPress(true), OnDrag with each frame's move, then OnPress(false), and onto gets OnDrop(go).
    /// Each step of the enumerator is one frame; null when go takes no touch.
    /// </summary>
    public static IEnumerator Drag(GameObject go, GameObject onto)
    {
        return onto != null && Touch(go) ? Dragging(go, onto) : null;
    }

    static IEnumerator Dragging(GameObject go, GameObject onto)
    {
        selectedObject = go;
        Notify(go, "OnPress", true);
        Vector2 from = currentTouch.pos, to = ScreenPoint(onto);
        int steps = Mathf.CeilToInt(Vector2.Distance(from, to) / DragStep);
        for (int i = 1; i <= steps; i++)
        {
            yield return null;
            Vector2 pos = Vector2.Lerp(from, to, (float)i / steps);
            Vector2 delta = pos - currentTouch.pos;
            currentTouch.pos = pos;
            Notify(go, "OnDrag", delta);
        }
        yield return null;
        currentTouch.current = onto;
        Notify(go, "OnPress", false);
        Notify(onto, "OnDrop", go);
    }

    static Vector2 ScreenPoint(GameObject go)
    {
        return currentCamera != null ? (Vector2)currentCamera.WorldToScreenPoint(go.transform.position) : Vector2.zero;
    }

    static bool Touch(GameObject go)
    {
        if (go == null || !go.activeInHierarchy) return false;
        Collider col = go.collider;
        if (col != null && !col.enabled) return false;
        UICamera cam = null;
        Object[] cams = FindObjectsOfType(typeof(UICamera));
        foreach (UICamera c in cams)
        {
            if (c.enabled)
            {
                cam = c;
                break;
            }
        }
        if (cams.Length > 0 && cam == null) return false;
        foreach (BoxCollider box in FindObjectsOfType(typeof(BoxCollider)))
        {
            Bounds b = box.bounds;
            if (box.enabled && b.center.z < go.transform.position.z && b.size.x >= Screen.width && b.size.y >= Screen.height) return false;
        }
        current = cam;
        currentCamera = cam != null ? cam.cachedCamera : Camera.main;
        Vector3 world = go.transform.position;
        currentTouchID = 0;
        currentTouch = new MouseOrTouch();
        currentTouch.pos = ScreenPoint(go);
        currentTouch.current = go;
        RaycastHit hit = new RaycastHit();
        hit.point = world;
        hit.transform = go.transform;
        lastHit = hit;
        return true;
    }
}
