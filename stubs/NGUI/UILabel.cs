// UI kit stand-in (NGUI): a text label; its size is measured from the text in font units (half a unit a narrow character, one a wide one).
using System.Text.RegularExpressions;
using UnityEngine;

public class UILabel : UIWidget
{
    static readonly Regex Codes = new Regex(@"\[([0-9a-fA-F]{6}|-)\]");

    [SerializeField] string mText = "";
    public bool supportEncoding = true;
    public int lineWidth;
    public int maxLineCount;

    public string text
    {
        get { return mText; }
        set { mText = value ?? ""; }
    }

    /// <summary>The text as shown: colour codes such as [ff0000] and [-] are dropped when supportEncoding is on.</summary>
    public string processedText
    {
        get { return supportEncoding ? Codes.Replace(mText, "") : mText; }
    }

    public override Vector2 relativeSize
    {
        get
        {
            float scale = transform.localScale.x;
            float max = lineWidth > 0 && scale > 0f ? lineWidth / scale : float.MaxValue;
            float width = 0f, line = 0f;
            int lines = 1;
            foreach (char c in processedText)
            {
                if (c == '\n')
                {
                    lines++;
                    line = 0f;
                    continue;
                }
                float w = c < 0x2E80 ? 0.5f : 1f;
                if (line > 0f && line + w > max)
                {
                    lines++;
                    line = 0f;
                }
                line += w;
                width = Mathf.Max(width, line);
            }
            if (maxLineCount > 0) lines = Mathf.Min(lines, maxLineCount);
            return new Vector2(width, lines);
        }
    }
}
