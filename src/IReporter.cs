/// <summary>
/// Contract for sending an error message and its type to a server.
/// </summary>
public interface IReporter {
	void ReportErrorToServer(string msg, string type);
}
