/// <summary>
/// One request as the connector sends it: URL, input (written as JSON when sent), reply callback and lock.
/// </summary>
public class WebFormat
{
	public string _url;
	public WWWParamInput _input;
	public WebConnector.WebResult _callback;
	public bool _lock;

	public WebFormat(string url, WWWParamInput input, WebConnector.WebResult callback, bool isLock)
	{
		_url = url;
		_input = input;
		_callback = callback;
		_lock = isLock;
	}
}
