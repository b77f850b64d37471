using System;

/// <summary>
/// One item of a guild boss reward: item id and count.
/// </summary>
[Serializable]
public class GuildNewBossReward
{
	public int _id;
	public int _count;
}
