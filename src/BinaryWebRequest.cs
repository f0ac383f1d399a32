/// <summary>
/// A download of binary data, read into T.
/// </summary>
public class BinaryWebRequest<T>
{
}
