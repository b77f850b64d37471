using System;

/// <summary>
/// A town theme (Table/TownThema): the atlas of the tiles, its background effect (empty: none) and its price.
/// </summary>
[Serializable]
public class DesignTownThema
{
	public int _index;
	public int _name;
	public string _folder;
	public string _atlas;
	public string _image;
	public string _effectsFolder;
	public string _effectsPrefab;
	public int _needItemType;
	public int _needItemValue;
}
