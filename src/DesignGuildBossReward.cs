using System;
using System.Collections.Generic;

/// <summary>
/// Guild boss reward row (table GuildBossReward); groups keyed by item id, rank groups by rank 1-3;
/// the balances are times 10000.
/// </summary>
public class DesignGuildBossReward
{
	public int _index;

	public Dictionary<int, DesignBossReward> _guildRewards = new Dictionary<int, DesignBossReward>();
	public Dictionary<int, DesignBossReward> _battleBonuss = new Dictionary<int, DesignBossReward>();
	public Dictionary<int, DesignBossReward> _rageGainBonuss = new Dictionary<int, DesignBossReward>();
	public Dictionary<int, Dictionary<int, DesignBossReward>> _rankRewards = new Dictionary<int, Dictionary<int, DesignBossReward>>();

	public int _guildRewardBalance;
	public int _guildRewardBonus;
	public int _rageGainBonusBalance;
	public int _rageGainBonusBalance2;
	public int _rageGainBonusBalance3;
	public int _rageGainBonusBalance4;
}
