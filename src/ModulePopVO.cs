using System.Collections.Generic;

/// <summary>
/// A pop of the module stack that also drops the listed modules lying just beneath the top.
/// </summary>
public class ModulePopVO
{
	public HashSet<string> ignores = new HashSet<string>();
	public bool showNext = true;
}
