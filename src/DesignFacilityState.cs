using System;

/// <summary>
/// A town shortage (Table/FacilityState): shown when fewer than _needCount facilities of _facilityType
/// are built; _index is its severity, _name the text for the {0} of _stateDescription.
/// </summary>
[Serializable]
public class DesignFacilityState
{
	public int _index;
	public int _facilityType;
	public int _needCount;
	public int _name;
	public int _stateDescription;
	public string _folder;
	public string _atlas;
	public string _image;
}
