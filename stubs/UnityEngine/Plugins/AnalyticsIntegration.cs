// Stand-in for the analytics SDK: events are only written to the log.
public class AnalyticsIntegration
{
	private static AnalyticsIntegration _instance;
	public static AnalyticsIntegration Instance { get { if (_instance == null) _instance = new AnalyticsIntegration(); return _instance; } }

	public void Initialize()
	{
	}

	public void LogFirstTimeExperience(string step)
	{
		UnityEngine.Debug.Log("Analytics stand-in: " + step);
	}
}
