using System.Collections.Generic;

/// <summary>
/// Rewards of the last guild boss raid, by section.
/// </summary>
public class GetGuildNewBossRewardParamOutput : WWWParamOutput
{
	public GuildNewBossRewardInfo _info = new GuildNewBossRewardInfo();

	public List<GuildNewBossReward> _lvRewards = new List<GuildNewBossReward>();
	public List<GuildNewBossReward> _battleRewards = new List<GuildNewBossReward>();
	public List<GuildNewBossReward> _rageRewards = new List<GuildNewBossReward>();
	public List<GuildNewBossReward> _rankRewards = new List<GuildNewBossReward>();

	public int _medalReward;
}
