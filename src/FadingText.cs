/*
 * Floating text whose opacity follows mAlpha, because Update copies mAlpha into the label's alpha
 * every frame. PlayAni sets the text and colour and restarts the animation from the beginning.
 */
using UnityEngine;

public class FadingText : MonoBehaviour
{
    public Animation ani;
    public UILabel lb;
    /// <summary>
    /// The source of the label's alpha on every frame.
    /// </summary>
    public float mAlpha;

    void Awake()
    {
    }

    void Update()
    {
        SetAlpha(mAlpha);
    }

    void SetAlpha(float v)
    {
        if (lb != null)
        {
            Color c = lb.color;
            c.a = v;
            lb.color = c;
        }
    }

    public void SetContext(object o)
    {
        PrivetorUtilities.Utils.SetLabel(lb, o);
    }

    public void PlayAni(object ctx, Color color)
    {
        PrivetorUtilities.Utils.SetLabel(lb, ctx);
        // The alpha of this colour is overwritten by the next Update with mAlpha; only RGB carries
        // through.
        lb.color = color;
        ani.Rewind();
        ani.Play();
    }
}
