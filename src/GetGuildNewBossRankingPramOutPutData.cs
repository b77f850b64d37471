using System;

/// <summary>
/// One row of the guild boss damage ranking.
/// </summary>
[Serializable]
public class GetGuildNewBossRankingPramOutPutData
{
	public int _rank;
	public int _titleId;
	public long _userId;
	public string _userName;
	public long _attack;
}
