using System;

/// <summary>
/// Guild boss schedule row (table GuildBossSchedule).
/// </summary>
public class DesignGuildBossSchedule
{
	public int _index;
	public int _guildBossRewardId;
}
