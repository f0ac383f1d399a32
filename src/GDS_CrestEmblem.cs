/// <summary>
/// A guild crest emblem from the game data.
/// </summary>
public class GDS_CrestEmblem
{
}
