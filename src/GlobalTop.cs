using UnityEngine;

/// <summary>
/// The world's top bar: title, gold and cash (children Title/Label, Gold/Count, Cash/Count).
/// </summary>
public class GlobalTop : MonoBehaviour
{
	public void UpdateMoney()
	{
		GameData gameData = Global.Instance._GameData;
		transform.Find("Gold/Count").GetComponent<UILabel>().text = string.Format("{0:N0}", gameData._gold);
		transform.Find("Cash/Count").GetComponent<UILabel>().text = string.Format("{0:N0}", gameData._cash + gameData._eventCash);
	}

	public void UpdateTitle()
	{
		DesignTitle design = TableManager.Instance.GetTitle(Global.Instance._GameData._titleId);
		transform.Find("Title/Label").GetComponent<UILabel>().text = (design != null) ? TableManager.String(design._name) : string.Empty;
	}
}
