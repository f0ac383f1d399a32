
/// <summary>
/// The states an arena can be in, numbered from zero, with MAX last.
/// </summary>
public enum ArenaStatusT
{
	INVAILD,
	OPENNING,
	EXPERIED,
	PREOPEN,
	NEEDPAY,
	MAX
}
