using System;

/// <summary>
/// Base of every request's input; sent to the server as JSON.
/// </summary>
[Serializable]
public class WWWParamInput
{
	public int _userId;

	public WWWParamInput()
	{
	}
}
