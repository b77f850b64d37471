using UnityEngine;
using System;

/// <summary>
/// A monster held or shown.
/// </summary>
[Serializable]
public class Monster
{
	public long _idx;
	public int _designId;
	public int _level;
	public int _enchantLevel;
	public int _condition;
	public bool _isCondition;

	public DesignMonster getDesignData()
	{
		return TableManager.Instance.GetMonster(_designId);
	}

	/// <summary>
	/// The penalty row of the monster's condition.
	/// </summary>
	public DesignMonsterConditionPenalty GetDesignMonsterConditionPenalty(Dungeon dungeon)
	{
		return TableManager.Instance.GetMonsterConditionPenalty(_condition);
	}
}
