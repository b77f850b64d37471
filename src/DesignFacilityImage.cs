using System;

/// <summary>
/// A facility theme (Table/FacilityImage): one image of a facility; the _default one is owned by everyone.
/// </summary>
[Serializable]
public class DesignFacilityImage
{
	public int _id;
	public int _facilityId;
	public int _name;
	public string _folder;
	public string _atlas;
	public string _image;
	public int _needItemType;
	public int _needItemValue;
	public bool _default;
}
