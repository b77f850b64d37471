using UnityEngine;

/// <summary>
/// A special facility (types 6/7): its name, level and whether the town's visitors let it work.
/// </summary>
public class PopupFacilityInfoSpecial : PopupFacilityInfo
{
	public override void InitPopup(int facilityId, short slot)
	{
		base.InitPopup(facilityId, slot);

		// NoVisitor: the town draws fewer visitors than the facility needs.
		DesignFacility design = TableManager.Instance.GetFacility(facilityId);
		transform.Find("NoVisitor").gameObject.SetActive(false == PopupTownStatInfo._town.IsActiveFacilitySpecial(design));
	}
}
