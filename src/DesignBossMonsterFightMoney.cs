using System;

/// <summary>
/// Boss monster fight money row (table BossMonsterFightMoney).
/// </summary>
public class DesignBossMonsterFightMoney
{
	public int _index;
	public long _money;
}
