using UnityEngine;
using System;

/// <summary>
/// Character table row (Table/Character.json).
/// </summary>
[Serializable]
public class DesignCharacter
{
	public int _index;
	public int _name;
	public string _spineFolder;
	public string _spineData;
	public bool _isAlbum;
}
