// UI kit stand-in (NGUI): a checkbox or, with a radioButtonRoot, a radio button; a tap toggles it and its listeners hear each change.
using UnityEngine;

public class UICheckbox : MonoBehaviour
{
    public delegate void OnStateChange(bool state);

    public bool startsChecked;
    public bool optionCanBeNone;
    [HideInInspector] public Transform radioButtonRoot;
    [System.NonSerialized] public GameObject eventReceiver;
    public string functionName = "OnActivate";
    public OnStateChange onStateChange;

    bool mChecked;
    bool mAwake;

    public bool isChecked
    {
        get { return mChecked; }
        set
        {
            if (value || radioButtonRoot == null || optionCanBeNone) Set(value);
        }
    }

    void Awake()
    {
        if (!mAwake) mChecked = startsChecked;
        mAwake = true;
    }

    void OnClick()
    {
        if (enabled) isChecked = !isChecked;
    }

    void Set(bool state)
    {
        mAwake = true;
        if (mChecked == state) return;
        if (state && radioButtonRoot != null)
        {
            foreach (UICheckbox cb in radioButtonRoot.GetComponentsInChildren<UICheckbox>(true))
            {
                if (cb != this) cb.Set(false);
            }
        }
        // Only state and listeners change here; NGUI's UICheckbox also fades its checkSprite in or
        // out.
        mChecked = state;
        if (onStateChange != null) onStateChange(state);
        if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
        {
            eventReceiver.SendMessage(functionName, state, SendMessageOptions.DontRequireReceiver);
        }
    }
}
