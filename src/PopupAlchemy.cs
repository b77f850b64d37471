/*
 * Fills the alchemy popup from a facility id: it finds the town slot holding that facility, reads
 * the name from the table and the level from that slot, and shows NotWorking when the inventory
 * reports no alchemy running for the facility.
 */
using UnityEngine;

/// <summary>
/// The alchemy facility (type 8): its name, level and whether it stands idle.
/// </summary>
public class PopupAlchemy : PopupBase
{
	private int _facilityId;
	private short _slot;

	public void InitPopup(int facilityId)
	{
		_facilityId = facilityId;
		Town found = Global.Instance.GetInventory().GetTownList().Find(x => x._facilityId == facilityId);
		// When no town entry holds this facility, slot 0 is used, and the level shown is whatever
		// slot 0 holds.
		_slot = (null != found) ? found._slot : (short)0;
		DesignFacility design = TableManager.Instance.GetFacility(facilityId);
		Town town = Global.Instance.GetInventory().GetTownFacility(_slot);

		transform.Find("Name").GetComponent<UILabel>().text = TableManager.String(design._name);
		transform.Find("Level").GetComponent<UILabel>().text = string.Format(TableManager.String(66301), town._level);

		transform.Find("NotWorking").gameObject.SetActive(false == Global.Instance.GetInventory().CheckFacilityAlchemyWorking(facilityId));
	}

	public override void Message(UIButton btn)
	{
		if (btn.gameObject.name.Equals("Close"))
		{
			PopupManager.Instance.Close(gameObject, Define.PopupAnimation.Close);
		}
	}
}
