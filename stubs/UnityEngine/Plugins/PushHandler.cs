// Stand-in for the push notification SDK: registering calls back at once.
using System;

public class PushHandler
{
	private static PushHandler _instance;
	public static PushHandler Instance { get { if (_instance == null) _instance = new PushHandler(); return _instance; } }

	public void RegisterPush(Action onRegistered)
	{
		onRegistered();
	}
}
