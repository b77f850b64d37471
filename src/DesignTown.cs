using System;
using System.Collections.Generic;

/// <summary>
/// A town level (Table/Town): its name, icon, slots, and what the extension to it needs
/// (_needChangeItemList: key 1 gold, 2 cash, else an item id, value the amount).
/// </summary>
[Serializable]
public class DesignTown
{
	public int _index;
	public int _name;
	public string _folder;
	public string _atlas;
	public string _image;
	public int _maxFacility;
	public int _needHonor;
	public int _needIndustry;
	public Dictionary<int, int> _needChangeItemList = new Dictionary<int, int>();
}
