using System;

/// <summary>
/// Fetches the environment settings again (Resources/Config/Environment) before a purchase.
/// </summary>
public class WebConfigManager
{
	private static WebConfigManager _instance = null;

	public static WebConfigManager Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new WebConfigManager();
			}
			return _instance;
		}
	}

	public void GetDownLoadEnvironment(Action<bool> done)
	{
		Global.Instance.LoadEnvironment();
		if (done != null)
		{
			done(true);
		}
	}
}
