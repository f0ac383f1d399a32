/// <summary>
/// Delegates for keyboard events; two of them pass the keyboard height as a float.
/// </summary>
public delegate void KeyboardActionEvent();

public delegate void KeyboardHeightChangeEvent(float keyboardHeight);

public delegate void KeyboardWillHideEvent();

public delegate void KeyboardWillShowEvent(float keyboardHeight);
