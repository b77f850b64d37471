// Stand-in for the crash report SDK: does nothing.
public class CrashReportIntegration
{
	private static CrashReportIntegration _instance;
	public static CrashReportIntegration Instance { get { if (_instance == null) _instance = new CrashReportIntegration(); return _instance; } }

	public void Initialize()
	{
	}
}
