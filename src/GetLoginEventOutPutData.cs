using System;

/// <summary>
/// The player's claim of one login event day, as the server sends it; day 0 is the final reward.
/// </summary>
[Serializable]
public class GetLoginEventOutPutData
{
	public byte _day;
	public bool _checkDayReward;
}
