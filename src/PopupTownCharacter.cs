using UnityEngine;

/// <summary>
/// The town's people: the town by name and level and the visitors its facilities draw.
/// </summary>
public class PopupTownCharacter : PopupBase
{
	public void InitPopup()
	{
		TownState townState = Global.Instance.GetInventory().GetTownState(true);
		DesignTown town = TableManager.Instance.GetTown(townState._townId);

		transform.Find("Name").GetComponent<UILabel>().text = string.IsNullOrEmpty(townState._townName) ? TableManager.String(town._name) : townState._townName;
		transform.Find("Level").GetComponent<UILabel>().text = string.Format(TableManager.String(66301), town._index);
		transform.Find("Visitor").GetComponent<UILabel>().text = string.Format("{0:N0}", PopupTownStatInfo._town._visitor);
	}

	public override void Message(UIButton btn)
	{
		if (btn.gameObject.name.Equals("Close"))
		{
			PopupManager.Instance.Close(gameObject, Define.PopupAnimation.Close);
		}
	}
}
