using System;

/// <summary>
/// A facility theme the player owns.
/// </summary>
[Serializable]
public class GetFacilityThemaOutPutData
{
	public int _facilityThemaId;
}
