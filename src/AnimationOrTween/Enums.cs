namespace AnimationOrTween
{
/// <summary>
/// When an Activate trigger gets executed, this enumeration determines how the object is affected.
/// </summary>

	public enum Direction
	{
		/// <summary>
		/// The sign sets the direction: -1 reverse, 1 forward, 0 toggle.
		/// </summary>
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}

	/// <summary>
	/// When used with Activate trigger, determines whether something should happen, when the tween finished playing in reserve.
	/// </summary>

	public enum DisableCondition
	{
		/// <summary>
		/// Matches the Direction signs: -1 after reverse, 1 after forward.
		/// </summary>
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}

	/// <summary>
	/// Defines what should happen if an object is disabled.
	/// </summary>

	public enum EnableCondition
	{
		/// <summary>
		/// DoNothing is zero, so it is the default value.
		/// </summary>
		DoNothing = 0,
		EnableThenPlay = 1,
	}
} // namespace AnimationOrTween
