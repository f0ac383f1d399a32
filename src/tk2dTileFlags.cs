using System;

/// <summary>
/// copy from tk2dBaseSprite.cs
/// </summary>
[Flags]
public enum tk2dTileFlags
{
	None = 0,
	/// <summary>
	/// 1 &lt;&lt; 3 is 8, shifted by 21 gives 0x01000000, bit 24.
	/// </summary>
	FlipX = 1 << 3 << 21, // 0x01000000
	/// <summary>
	/// Shifted one bit further than FlipX, giving bit 25.
	/// </summary>
	FlipY = 1 << 3 << 22, // 0x02000000
	/// <summary>
	/// Bit 26, so the three flags can combine freely.
	/// </summary>
	Rot90 = 1 << 3 << 23 // 0x04000000
}
