/// <summary>
/// A line of the secretary, from the game data.
/// </summary>
public class SecretarySpeechVO
{
}
