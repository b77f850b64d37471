/*
 * Shows a facility's table name and the level stored at the given town slot. InitPopup is virtual
 * so that subclasses can show more after calling it.
 */
using UnityEngine;

/// <summary>
/// A facility without a production: its name and level.
/// </summary>
public class PopupFacilityInfo : PopupBase
{
	private int _facilityId;
	private short _slot;

	public virtual void InitPopup(int facilityId, short slot)
	{
		_facilityId = facilityId;
		_slot = slot;
		DesignFacility design = TableManager.Instance.GetFacility(facilityId);
		Town town = Global.Instance.GetInventory().GetTownFacility(_slot);

		transform.Find("Name").GetComponent<UILabel>().text = TableManager.String(design._name);
		// The level is placed into a localized format string taken from the string table.
		transform.Find("Level").GetComponent<UILabel>().text = string.Format(TableManager.String(66301), town._level);
	}

	public override void Message(UIButton btn)
	{
		if (btn.gameObject.name.Equals("Close"))
		{
			PopupManager.Instance.Close(gameObject, Define.PopupAnimation.Close);
		}
	}
}
