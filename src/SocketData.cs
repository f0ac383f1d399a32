/// <summary>
/// One packet read from a socket.
/// </summary>
public class SocketData
{
}
