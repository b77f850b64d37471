using System;

/// <summary>
/// A facility (Table/Facility). _type picks its popup (3/11 production, 6/7 special, 8 alchemy);
/// _visitor is the visitors it draws per level, _needVisitor what a special facility needs to work.
/// </summary>
[Serializable]
public class DesignFacility
{
	public int _index;
	public int _name;
	public int _type;
	public int _productionType;
	public int _rewardItemType;
	public string _folder;
	public string _atlas;
	public string _image;
	public int _price;
	public int _visitor;
	public int _needVisitor;
	public bool _isPub;
}
