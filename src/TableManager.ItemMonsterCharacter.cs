using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Item, Monster and Character tables, read on first use.
/// </summary>
public partial class TableManager
{
	private Dictionary<int, DesignItem> _dicDesignItem = null;
	private Dictionary<int, DesignMonster> _dicDesignMonster = null;
	private Dictionary<int, DesignCharacter> _dicDesignCharacter = null;

	/// <summary>
	/// The Item row, or null.
	/// </summary>
	public DesignItem GetDesignItem(int id)
	{
		if (_dicDesignItem == null)
		{
			_dicDesignItem = LoadTableDictionary("Item", (DesignItem row) => row._index);
		}

		DesignItem design = null;
		_dicDesignItem.TryGetValue(id, out design);
		return design;
	}

	/// <summary>
	/// The Monster row, or null.
	/// </summary>
	public DesignMonster GetMonster(int id)
	{
		if (_dicDesignMonster == null)
		{
			_dicDesignMonster = LoadTableDictionary("Monster", (DesignMonster row) => row._index);
		}

		DesignMonster design = null;
		_dicDesignMonster.TryGetValue(id, out design);
		return design;
	}

	/// <summary>
	/// The Character row, or null.
	/// </summary>
	public DesignCharacter GetDesignCharacter(int id)
	{
		if (_dicDesignCharacter == null)
		{
			_dicDesignCharacter = LoadTableDictionary("Character", (DesignCharacter row) => row._index);
		}

		DesignCharacter design = null;
		_dicDesignCharacter.TryGetValue(id, out design);
		return design;
	}
}
