using UnityEngine;

/// <summary>
/// The income ranking; shows the player's own town by name and level.
/// </summary>
public class PopupIncomeRanking : PopupBase
{
	private static bool _isUpdate = false;

	/// <summary>
	/// The ranking is asked for again the next time it opens.
	/// </summary>
	public static void ResetUpdate()
	{
		_isUpdate = false;
	}

	public void InitPopup()
	{
		_isUpdate = true;

		TownState townState = Global.Instance.GetInventory().GetTownState(true);
		DesignTown town = TableManager.Instance.GetTown(townState._townId);

		transform.Find("MyTown/Name").GetComponent<UILabel>().text = string.IsNullOrEmpty(townState._townName) ? TableManager.String(town._name) : townState._townName;
		transform.Find("MyTown/Level").GetComponent<UILabel>().text = string.Format(TableManager.String(66301), town._index);
	}

	public override void Message(UIButton btn)
	{
		if (btn.gameObject.name.Equals("Close"))
		{
			PopupManager.Instance.Close(gameObject, Define.PopupAnimation.Close);
		}
	}
}
