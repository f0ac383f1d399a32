// UI kit stand-in (NGUI): hands the touch messages that reach its object on to delegates.
using UnityEngine;

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);
    public delegate void VectorDelegate(GameObject go, Vector2 delta);

    [System.NonSerialized] public object parameter;

    /// <summary>
    /// Only these five messages are handed on; NGUI's listener also passes OnSubmit, OnHover,
    /// OnScroll, OnDrop, OnInput and OnKey to delegates.
    /// </summary>
    public VoidDelegate onClick;
    public VoidDelegate onDoubleClick;
    public BoolDelegate onPress;
    public BoolDelegate onSelect;
    public VectorDelegate onDrag;

    void OnClick()
    {
        if (onClick != null) onClick(gameObject);
    }

    void OnDoubleClick()
    {
        if (onDoubleClick != null) onDoubleClick(gameObject);
    }

    void OnPress(bool isPressed)
    {
        if (onPress != null) onPress(gameObject, isPressed);
    }

    void OnSelect(bool selected)
    {
        if (onSelect != null) onSelect(gameObject, selected);
    }

    void OnDrag(Vector2 delta)
    {
        if (onDrag != null) onDrag(gameObject, delta);
    }

    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        if (listener == null) listener = go.AddComponent<UIEventListener>();
        return listener;
    }
}
