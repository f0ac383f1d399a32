using System.Collections.Generic;

namespace Cross
{
	/// <summary>
	/// One post to the server: its path, its form and its callbacks. Retry is the delegate that the
	/// retry dialog calls to send it again; a request with "ignoreRetry" = "true" has none.
	/// </summary>
	public class DRequest<T>
	{
		public string url;
		public Dictionary<string, string> fields;
		public CompleteCallBack<T> onComplete;
		public ErrorCallBack onError;
		public ConfirmationVO.ConfirmCallback retry;

		public DRequest(string url, Dictionary<string, string> fields, CompleteCallBack<T> onComplete, ErrorCallBack onError)
		{
			this.url = url;
			this.fields = fields;
			this.onComplete = onComplete;
			this.onError = onError;
			string ignoreRetry;
			if (!fields.TryGetValue("ignoreRetry", out ignoreRetry) || ignoreRetry != "true")
			{
				retry = delegate(bool yes)
				{
					if (yes)
					{
						DServerConnection.instance.Send(this);
					}
				};
			}
		}
	}
}
