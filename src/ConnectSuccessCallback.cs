/// <summary>
/// Callback that takes any object and answers with a bool.
/// </summary>
public delegate bool ConnectSuccessCallback(object vo);
