/// <summary>
/// The drag cursor: SCursorZ is the z of the content being dragged; ClearCursor drops it.
/// </summary>
public static class KbUICursor
{
	public static float SCursorZ = 0;

	public static void ClearCursor()
	{
		SCursorZ = 0;
	}
}
