/// <summary>
/// Callback that is given an ErrorVO and returns a bool to its caller.
/// </summary>
public delegate bool ErrorCallBack(ErrorVO vo);
