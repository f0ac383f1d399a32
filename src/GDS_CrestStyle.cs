/// <summary>
/// A guild crest style from the game data.
/// </summary>
public class GDS_CrestStyle
{
}
