// UI kit stand-in (NGUI): a slider from 0 to 1 (optionally in steps); its foreground widget is scaled to the value and its listeners hear each change.
using UnityEngine;

/// <summary>
/// Here the value is only set from code; NGUI's UISlider also moves a thumb and changes the value
/// when dragged, pressed or keyed.
/// </summary>
public class UISlider : MonoBehaviour
{
    public enum Direction
    {
        Horizontal,
        Vertical,
    }

    public delegate void OnValueChange(float val);

    public Transform foreground;
    public Direction direction = Direction.Horizontal;
    [System.NonSerialized] public GameObject eventReceiver;
    public string functionName = "OnSliderChange";
    public OnValueChange onValueChange;
    public int numberOfSteps;
    public Vector2 fullSize = Vector2.zero;
    [SerializeField] float rawValue = 1f;

    public float sliderValue
    {
        get { return Stepped(rawValue); }
        set { Set(value); }
    }

    void Awake()
    {
        if (foreground == null) return;
        if (foreground.GetComponent<UIWidget>() == null) foreground.gameObject.AddComponent<UISprite>();
        if (fullSize == Vector2.zero) fullSize = foreground.localScale;
        Show();
    }

    float Stepped(float v)
    {
        if (numberOfSteps > 1) v = Mathf.Round(v * (numberOfSteps - 1)) / (numberOfSteps - 1);
        return v;
    }

    void Set(float value)
    {
        float before = sliderValue;
        rawValue = Mathf.Clamp01(value);
        float after = sliderValue;
        Show();
        if (before == after) return;
        if (onValueChange != null) onValueChange(after);
        if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
        {
            eventReceiver.SendMessage(functionName, after, SendMessageOptions.DontRequireReceiver);
        }
    }

    void Show()
    {
        if (foreground == null || fullSize == Vector2.zero) return;
        Vector3 scale = foreground.localScale;
        if (direction == Direction.Horizontal) scale.x = fullSize.x * sliderValue;
        else scale.y = fullSize.y * sliderValue;
        foreground.localScale = scale;
    }
}
