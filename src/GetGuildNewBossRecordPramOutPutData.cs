using System;

/// <summary>
/// The guild's last boss raid; _schedule 0 or below means there was none.
/// </summary>
[Serializable]
public class GetGuildNewBossRecordPramOutPutData
{
	public int _schedule;
	public int _bossId;
	public int _lv;
	public int _medal;

	public string _rank1Name;
	public int _rank1Atk;
	public string _rank2Name;
	public int _rank2Atk;
	public string _rank3Name;
	public int _rank3Atk;
}
