// UI kit stand-in (NGUI): a button whose target sprite shows its normal, hover, pressed or disabled sprite; disabling it turns its collider off.
using UnityEngine;

public class UIImageButton : MonoBehaviour
{
    public UISprite target;
    public string normalSprite;
    public string hoverSprite;
    public string pressedSprite;
    public string disabledSprite;

    public bool isEnabled
    {
        get
        {
            Collider col = collider;
            return col == null || col.enabled;
        }
        set
        {
            Collider col = collider;
            if (col == null) col = gameObject.AddComponent<BoxCollider>();
            col.enabled = value;
            UpdateImage();
        }
    }

    void Awake()
    {
        if (target == null) target = GetComponentInChildren<UISprite>();
    }

    void OnEnable()
    {
        UpdateImage();
    }

    void OnPress(bool pressed)
    {
        if (isEnabled) SetSprite(pressed ? pressedSprite : normalSprite);
    }

    void UpdateImage()
    {
        SetSprite(isEnabled ? normalSprite : disabledSprite);
    }

    void SetSprite(string sprite)
    {
        if (target != null && !string.IsNullOrEmpty(sprite)) target.spriteName = sprite;
    }
}
