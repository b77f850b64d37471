using System;

/// <summary>
/// One item of a guild boss reward group: the attack it needs and its weight among the unlocked
/// items.
/// </summary>
public class DesignBossReward
{
	public int _id;			// item id
	public int _count;
	public long _attack;
	public int _seed;
}
