/// <summary>
/// Generic callback that takes one value of type T and returns nothing.
/// </summary>
public delegate void CompleteCallBack<T>(T vo);
