using System;

public partial class Util
{
	/// <summary>
	/// Message for a camp ticket still running, e.g. "Camp ticket in use: 01:02:03 left".
	/// </summary>
	public static string getStrCampRemainTime(TimeSpan remain)
	{
		return string.Format(TableManager.String(60040), string.Format("{0:00}:{1:00}:{2:00}", (int)remain.TotalHours, remain.Minutes, remain.Seconds));
	}
}
