/// <summary>
/// Holds one float, updateTime, and has no other fields or behaviour.
/// </summary>
public struct S_PlyaerInfoFix {
	public float updateTime;
}
