
/// <summary>
/// Callback that receives the status component id tied to a top bar click.
/// </summary>
public delegate void OnTopBarClickedDelegate(EStatusComponentID id);
