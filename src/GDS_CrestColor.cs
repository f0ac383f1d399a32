/// <summary>
/// A guild crest color from the game data.
/// </summary>
public class GDS_CrestColor
{
}
