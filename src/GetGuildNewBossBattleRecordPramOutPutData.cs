using System;

/// <summary>
/// One guild boss battle: up to five team units (id > 0 character, id < 0 monster, 0 empty) and the
/// boss's side.
/// </summary>
[Serializable]
public class GetGuildNewBossBattleRecordPramOutPutData
{
	public int _char1;
	public int _char1Atk;
	public int _char1Dam;
	public int _char1Heal;
	public int _char2;
	public int _char2Atk;
	public int _char2Dam;
	public int _char2Heal;
	public int _char3;
	public int _char3Atk;
	public int _char3Dam;
	public int _char3Heal;
	public int _char4;
	public int _char4Atk;
	public int _char4Dam;
	public int _char4Heal;
	public int _char5;
	public int _char5Atk;
	public int _char5Dam;
	public int _char5Heal;

	public int _boss;
	public int _lv;
	public int _bossAtk;
	public int _bossDam;
	public int _bossHeal;
	public int _attackPoint;
}
