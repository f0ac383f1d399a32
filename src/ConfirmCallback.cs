/// <summary>
/// Receives true when the user confirms, false when they decline.
/// </summary>
public delegate void ConfirmCallback(bool yes);
