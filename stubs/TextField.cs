// Native stand-in (TextField, the iOS native text field plugin): one field that holds its text up to its character limit;
// this machine draws no native field and has no on-screen keyboard, so the keyboard never shows, hides or reports done.
public static class TextField
{
	public static bool enable;
	private static string value = string.Empty;
	private static int maxChars;

	public static void init()
	{
		enable = true;
		value = string.Empty;
	}

	public static void destroy()
	{
		enable = false;
	}

	public static void setText(string text)
	{
		value = text ?? string.Empty;
		if (maxChars > 0 && value.Length > maxChars)
		{
			value = value.Substring(0, maxChars);
		}
	}

	public static string text()
	{
		return value;
	}

	public static void setMaxChars(int chars)
	{
		maxChars = chars;
		setText(value);
	}

	public static void setKeyReturnType(int type)
	{
	}

	public static void setFontSize(float size)
	{
	}

	public static void setActive(bool isActive)
	{
	}

	public static void setFrame(float x, float y, float w, float h)
	{
	}

	public static float keyboardHeight()
	{
		return 0f;
	}

	public static bool keyboardActionDone()
	{
		return false;
	}

	public static bool keyboardWillHide()
	{
		return false;
	}

	public static bool keyboardWillShow()
	{
		return false;
	}
}
