/// <summary>
/// Unlock request data: an id, whether to unlock, and conditions that each have a count plus an
/// extra type and subtype, defaulting to 0 and 1.
/// </summary>
public class UnlockDataVO
{
	public bool unlock = false; //是否执行解锁操作
	public int unlockID = 0;
	public UnlockCondition[] conditions = null;
}

public class UnlockCondition
{
	public int count = 0;
	public UnlockConditionExtra extra = null;
}

public class UnlockConditionExtra
{
	public int type = 0;
	public int subtype = 1;
}
