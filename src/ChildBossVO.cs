/// <summary>
/// One fight offered against a boss; a positive costLimit caps the BP it takes.
/// </summary>
public class ChildBossVO
{
	public int childId;
	public int costLimit;
}
