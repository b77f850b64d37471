using System;

/// <summary>
/// What the player's last raid counted for its rewards.
/// </summary>
[Serializable]
public class GuildNewBossRewardInfo
{
	public int _lv;
	public int _battleMemCnt;
	public int _rage;
	public int _sumRage;
	public int _rank;
}
