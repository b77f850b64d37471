using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The next town level: its name and level, what it needs, and whether the town can extend to it.
/// </summary>
public class PopupTownLevelUp : PopupBase
{
	public void InitPopup()
	{
		int townId = Global.Instance.GetInventory().GetTownState(true)._townId;
		DesignTown next = TableManager.Instance.GetTown(townId + 1);

		transform.Find("Name").GetComponent<UILabel>().text = TableManager.String(next._name);
		transform.Find("Level").GetComponent<UILabel>().text = string.Format(TableManager.String(66301), next._index);

		// Key 1 gold, 2 cash, else an item, as TownScene.ExtendAble reads them.
		List<string> needs = new List<string>();
		foreach (KeyValuePair<int, int> change in next._needChangeItemList)
		{
			DesignItem item = TableManager.Instance.GetDesignItem(change.Key);
			needs.Add(string.Format("{0} {1:N0}", (null != item) ? TableManager.String(item._name) : change.Key.ToString(), change.Value));
		}
		transform.Find("Need").GetComponent<UILabel>().text = string.Join("\n", needs.ToArray());
		transform.Find("Able").gameObject.SetActive(TownScene.ExtendAble());
	}

	public override void Message(UIButton btn)
	{
		if (btn.gameObject.name.Equals("Close"))
		{
			PopupManager.Instance.Close(gameObject, Define.PopupAnimation.Close);
		}
	}
}
