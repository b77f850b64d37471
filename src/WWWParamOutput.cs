using System;

/// <summary>
/// Base of every request's reply; _result is STATE_SUCCESS (0) when the server did the job.
/// </summary>
[Serializable]
public class WWWParamOutput
{
	public WWWData.STATE _result;

	public WWWParamOutput()
	{
	}
}
