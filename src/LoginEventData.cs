using System;

/// <summary>
/// One reward day of a login event (DesignLoginEvent._rewardData).
/// </summary>
[Serializable]
public class LoginEventData
{
	public byte _day;
	public int _rewardType;		// item design id
	public int _rewardValue;	// count
}
