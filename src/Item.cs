using UnityEngine;
using System;

/// <summary>
/// An item held or shown: its design id and count.
/// </summary>
[Serializable]
public class Item : BaseObject
{
	/// <summary>
	/// Design ids of the currencies.
	/// </summary>
	public enum eCode
	{
		GOLD = 1,
		CASH = 2,
		ACTION_POINT = 3,
	}

	public int _designId;
	public long _count;
	public bool _isCondition;

	public DesignItem getDesignData()
	{
		return TableManager.Instance.GetDesignItem(_designId);
	}
}
