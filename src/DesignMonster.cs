using UnityEngine;
using System;

/// <summary>
/// Monster table row (Table/Monster.json).
/// </summary>
[Serializable]
public class DesignMonster
{
	public int _index;
	public int _name;
	public string _spineFolder;
	public string _spineData;
	public bool _isAlbum;
	public int _maxAdventurerValue;
	public int _maxAdventurerPopularValue;
	public int _grade;
	public int _attribute;
	// An index of Table/Adventurer.json.
	public int _adventurer;
}
