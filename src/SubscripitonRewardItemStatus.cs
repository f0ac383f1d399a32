/// <summary>
/// Reward item states numbered from one, running up to UnKnow at six.
/// </summary>
public enum SubscripitonRewardItemStatus
{
	FirstGet = 1,
	FirstMiss,
	Get,
	Miss,
	Locked,
	UnKnow
}
