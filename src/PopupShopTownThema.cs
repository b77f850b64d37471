using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Lists the town themes; shows the one in use, the owned ones and the price of the rest, and
/// offers use, change or purchase (as PopupShopFacilityThema does for a facility).
/// </summary>
public class PopupShopTownThema : PopupBase
{
	private UIGrid _grid;
	private Transform _buttonForm;

	private int _curThemaId;

	/// <summary>
	/// -1 means nothing is selected.
	/// </summary>
	public int _curSelectThemaId = -1;
	private Dictionary<int, Transform> _objList = new Dictionary<int, Transform>();
	private Dictionary<int, GameObject> _objSelectList = new Dictionary<int, GameObject>();

	public void InitPopup()
	{
		GameObject itemPrefab = ResManager.GetObject("Prefab/Object/", "Prefab_ShopFacilityThemaItem");

		_grid = transform.Find("ScrollView").Find("Grid").GetComponent<UIGrid>();
		_buttonForm = transform.Find("Button");

		Util.RemoveChild(_grid.transform, true);
		_objList.Clear();
		_objSelectList.Clear();

		GameObject itemObj = null;
		foreach (DesignTownThema thema in TableManager.Instance.GetTownThemaList())
		{
			itemObj = NGUITools.AddChild(_grid.gameObject, itemPrefab);
			// The item name holds the theme id so Select can read it back.
			itemObj.name = thema._index.ToString();
			SceneDirector.BuildButtonMessage(itemObj, this, "Select");
			_objList.Add(thema._index, itemObj.transform);
			_objSelectList.Add(thema._index, itemObj.transform.Find("Select").gameObject);
		}

		_grid.Reposition();

		UpdateInfo();
	}

	/// <summary>
	/// The theme in use: the chosen one, else the default.
	/// </summary>
	private int GetCurThemaId()
	{
		DesignTownThema thema = Global.Instance.GetInventory().GetTownState(true).GetDesignTownThema();
		if (null != thema)
			return thema._index;

		return int.Parse(TableManager.GameConfig("TOWNTHEMA_DEFAULT"));
	}

	public void UpdateInfo()
	{
		_curThemaId = GetCurThemaId();

		foreach (int key in _objList.Keys)
		{
			UpdateInfo(key);
		}

		UpdateSelect(_curThemaId);
	}

	/// <summary>
	/// Refreshes one theme entry; ids missing from the list are ignored.
	/// </summary>
	public void UpdateInfo(int townThemaId)
	{
		Transform itemTransform = null;
		if (false == _objList.TryGetValue(townThemaId, out itemTransform))
			return;

		DesignTownThema thema = TableManager.Instance.GetTownThema(townThemaId);

		UISprite sprite = itemTransform.Find("Image").GetComponent<UISprite>();
		sprite.atlas = ResManager.GetAtlas(thema._folder, thema._atlas);
		sprite.spriteName = thema._image;

		UILabel label = itemTransform.Find("Name").GetComponent<UILabel>();
		label.text = string.Format(TableManager.String(52311), TableManager.String(thema._name));

		Transform stateTransform = itemTransform.Find("State");
		Util.ActiveChild(stateTransform, false);

		bool bHave = Global.Instance.GetInventory().CheckTownThema(townThemaId);
		itemTransform.Find("Lock").gameObject.SetActive(!bHave);
		if (townThemaId == _curThemaId)
		{
			stateTransform.Find("Use").gameObject.SetActive(true);
		}
		else if (false == bHave)
		{
			stateTransform.Find("Cost").gameObject.SetActive(true);

			DesignItem itemDataForBuy = TableManager.Instance.GetDesignItem(thema._needItemType);
			sprite = stateTransform.Find("Cost").Find("Icon").GetComponent<UISprite>();
			sprite.atlas = ResManager.GetAtlas(itemDataForBuy._roundFolder, itemDataForBuy._roundAtlas);
			sprite.spriteName = itemDataForBuy._roundImage;

			label = stateTransform.Find("Cost").Find("Label").GetComponent<UILabel>();
			label.text = string.Format(TableManager.String(52312), thema._needItemValue);
		}

		// The selected entry's buttons follow its ownership; the selection itself stays.
		if (townThemaId == _curSelectThemaId)
			UpdateSelect(_curSelectThemaId);
	}

	public void UpdateSelect(int select)
	{
		_curSelectThemaId = select;
		foreach (KeyValuePair<int, GameObject> item in _objSelectList)
		{
			item.Value.SetActive(item.Key == _curSelectThemaId);
		}

		// Shows at most one of NowUse, Change and Purchase.
		Util.ActiveChild(_buttonForm, false);
		if (-1 != _curSelectThemaId)
		{
			if (_curSelectThemaId == _curThemaId)
				_buttonForm.Find("NowUse").gameObject.SetActive(true);
			else if (Global.Instance.GetInventory().CheckTownThema(_curSelectThemaId))
				_buttonForm.Find("Change").gameObject.SetActive(true);
			else
				_buttonForm.Find("Purchase").gameObject.SetActive(true);
		}
	}

	public void Select(UIButton btn)
	{
		UpdateSelect(int.Parse(btn.gameObject.name));
	}

	public override void Message(UIButton btn)
	{
		if (btn.gameObject.name.Equals("Close"))
		{
			PopupManager.Instance.Close(gameObject, Define.PopupAnimation.Close);
		}
		else if (btn.gameObject.name.Equals("Change"))
		{
			if (-1 == _curSelectThemaId)
				return;

			WWWChangeTownThema www = WebConnector.Instance.Add<WWWChangeTownThema>();
			www._inputParam._townThemaId = _curSelectThemaId;
			www._reqButton = btn;
			www.Req();
		}
		else if (btn.gameObject.name.Equals("Purchase"))
		{
			if (-1 == _curSelectThemaId)
				return;

			PopupShopTownThemaConfirm popupConfirm = PopupManager.Instance.Show<PopupShopTownThemaConfirm>(PopupManager.PopupType.ShopTownThemaConfirm);
			popupConfirm.InitPopup(_curSelectThemaId);
		}
	}
}
