/// <summary>
/// Load state of an asset bundle: unloaded, then loading, then loaded.
/// </summary>
public enum AssetBundleState
{
	UnLoaded,
	Loading,
	Loaded
}
