using UnityEngine;
using System;

/// <summary>
/// A character held or shown.
/// </summary>
[Serializable]
public class Character
{
	public long _idx;
	public int _designId;
	public int _grade;
	public int _level;
	public int _enchantLevel;
	public int _produce;
	public int _excavate;
	public bool _isCondition;

	public DesignCharacter getDesignData()
	{
		return TableManager.Instance.GetDesignCharacter(_designId);
	}

	/// <summary>
	/// Resource production stat.
	/// </summary>
	public int getProduce()
	{
		return _produce;
	}

	/// <summary>
	/// Relic excavation stat.
	/// </summary>
	public int getExcavate()
	{
		return _excavate;
	}
}
