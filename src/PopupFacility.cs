using UnityEngine;

/// <summary>
/// A production facility (type 3): its name and level, shown as PopupFacilityInfo shows them.
/// </summary>
public class PopupFacility : PopupFacilityInfo
{
	public void InitPopup(int facilityId, short slot, int tab)
	{
		InitPopup(facilityId, slot);
	}
}
