/// <summary>
/// Chat state the server sends with a reply.
/// </summary>
public class ChatInfoVO
{
}
