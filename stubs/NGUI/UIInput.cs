// UI kit stand-in (NGUI): a text field; its label shows the text (or defaultText while empty and unselected), typing arrives as OnInput and Enter submits.
// As in NGUI 2.x, selecting the field takes up the text its label shows, so text the game put in the label stays (only the
// default text is cleared); a field whose object is disabled (its form closed) is no longer selected.
using UnityEngine;

public class UIInput : MonoBehaviour
{
    public delegate void OnSubmit(string inputString);

    public UILabel label;
    public int maxChars;
    [System.NonSerialized] public GameObject eventReceiver;
    public string functionName = "OnSubmit";
    public OnSubmit onSubmit;
    [SerializeField] string mText = "";
    [SerializeField] string mDefaultText = "";

    public string text
    {
        get { return mText; }
        set
        {
            mText = Clamp(value ?? "");
            UpdateLabel();
        }
    }

    public string defaultText
    {
        get { return mDefaultText; }
        set
        {
            mDefaultText = value ?? "";
            UpdateLabel();
        }
    }

    public bool selected
    {
        get { return UICamera.selectedObject == gameObject; }
        set
        {
            if (value) UICamera.selectedObject = gameObject;
            else if (selected) UICamera.selectedObject = null;
        }
    }

    void Awake()
    {
        if (label != null && mText.Length == 0 && mDefaultText.Length == 0) mDefaultText = label.text;
        UpdateLabel();
    }

    void OnSelect(bool isSelected)
    {
        if (isSelected && label != null) mText = label.text == mDefaultText ? "" : label.text;
        UpdateLabel();
    }

    void OnDisable()
    {
        selected = false;
    }

    /// <summary>Typed characters: a backspace deletes the last one, Enter submits, the rest are added up to maxChars.</summary>
    void OnInput(string input)
    {
        if (!enabled || !selected) return;
        foreach (char c in input)
        {
            if (c == '\b')
            {
                if (mText.Length > 0) mText = mText.Substring(0, mText.Length - 1);
            }
            else if (c == '\n' || c == '\r')
            {
                UpdateLabel();
                Submit();
                return;
            }
            else if (c >= ' ')
            {
                mText = Clamp(mText + c);
            }
        }
        UpdateLabel();
        SendMessage("OnInputChanged", this, SendMessageOptions.DontRequireReceiver);
    }

    void Submit()
    {
        if (onSubmit != null) onSubmit(mText);
        GameObject receiver = eventReceiver != null ? eventReceiver : gameObject;
        if (!string.IsNullOrEmpty(functionName)) receiver.SendMessage(functionName, mText, SendMessageOptions.DontRequireReceiver);
        selected = false;
    }

    string Clamp(string s)
    {
        return maxChars > 0 && s.Length > maxChars ? s.Substring(0, maxChars) : s;
    }

    void UpdateLabel()
    {
        if (label != null) label.text = mText.Length == 0 && !selected ? mDefaultText : mText;
    }
}
