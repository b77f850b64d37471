// Stand-in for the rewarded-video ads SDK: every ad is reported as watched.
using System;

public class AdsIntegration
{
	public enum eType
	{
		Cash = 0,
		Gold = 2,
	}

	private static AdsIntegration _instance;
	public static AdsIntegration Instance { get { if (_instance == null) _instance = new AdsIntegration(); return _instance; } }

	/// <summary>onResult: 0 not ready, 1 watched, 2 failed; the stand-in answers 1.</summary>
	public void Show(eType type, Action<int> onResult)
	{
		onResult(1);
	}
}
