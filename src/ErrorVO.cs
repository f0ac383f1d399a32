/// <summary>
/// An error reply that carries only BaseVO's common fields, such as success, code and message.
/// </summary>
public class ErrorVO:BaseVO {
}
