using UnityEngine;

/// <summary>
/// A special facility (types 6/7): its name, level and whether the town's visitors let it work.
/// </summary>
public class PopupFacilityInfoSpecial : PopupBase
{
	private int _facilityId;
	private short _slot;

	public void InitPopup(int facilityId, short slot)
	{
		_facilityId = facilityId;
		_slot = slot;
		DesignFacility design = TableManager.Instance.GetFacility(facilityId);
		Town town = Global.Instance.GetInventory().GetTownFacility(_slot);

		transform.Find("Name").GetComponent<UILabel>().text = TableManager.String(design._name);
		transform.Find("Level").GetComponent<UILabel>().text = string.Format(TableManager.String(66301), town._level);

		// NoVisitor: the town draws fewer visitors than the facility needs.
		transform.Find("NoVisitor").gameObject.SetActive(false == PopupTownStatInfo._town.IsActiveFacilitySpecial(design));
	}

	public override void Message(UIButton btn)
	{
		if (btn.gameObject.name.Equals("Close"))
		{
			PopupManager.Instance.Close(gameObject, Define.PopupAnimation.Close);
		}
	}
}
