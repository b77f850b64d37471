/*
 * Shows the pub's table name and the level of the town entry that holds the pub facility, or level
 * 0 when no town entry holds it.
 */
using UnityEngine;

/// <summary>
/// The pub: its name and level.
/// </summary>
public class PopupPub : PopupBase
{
	public void InitPopup()
	{
		DesignFacility design = TableManager.Instance.GetFacilityPub();
		// The entry is found by facility id, not by slot.
		Town town = Global.Instance.GetInventory().GetTownList().Find(x => x._facilityId == design._index);

		transform.Find("Name").GetComponent<UILabel>().text = TableManager.String(design._name);
		transform.Find("Level").GetComponent<UILabel>().text = string.Format(TableManager.String(66301), (null != town) ? town._level : 0);
	}

	public override void Message(UIButton btn)
	{
		if (btn.gameObject.name.Equals("Close"))
		{
			PopupManager.Instance.Close(gameObject, Define.PopupAnimation.Close);
		}
	}
}
