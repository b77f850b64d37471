using UnityEngine;
using System;

/// <summary>
/// Item table row (Table/Item.json). _type 99 is a currency, whose _detailType is 1 gold, 2 cash,
/// 3 action point.
/// </summary>
[Serializable]
public class DesignItem
{
	public int _index;
	public int _name;
	public int _type;
	public int _detailType;
	public int _grade;
	public string _roundFolder;
	public string _roundAtlas;
	public string _roundImage;
}
