using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Opens and closes the popups. A popup's view is Resources/Popup/<PopupType>.prefab; its root holds
/// the popup class. The open popups are kept in order, topmost last.
/// </summary>
public class PopupManager
{
	public enum PopupType
	{
		MsgBox,
		Data,
		DeleteObjectConfirm,
		Option,
		PlatformLogin,
		WebView,
		Shop,
		ShopSpecial,
		ShopConfirm,
		QuickShopList,
		ShopFacilityThema,
		ShopFacilityThemaConfirm,
		ShopTownThema,
		ShopTownThemaConfirm,
		Rumor,
		Mail,
		TitleNameSetting,
		IncomeRanking,
		TownStatInfo,
		TownCharacter,
		TownLevelUp,
		FacilityShop,
		Pub,
		Facility,
		Facility2,
		FacilityInfo,
		FacilityInfo_Special,
		Alchemy,
		Dungeon,
		DungeonFortress,
		DungeonMonster,
		DungeonCharacter,
		DungeonEvent_Attacked,
		DungeonEvent_Collapse,
		DungeonEvent_Strike,
		DungeonManage,
		DungeonMonsterFilter,
		DungeonRemodel,
		BookDungeonLevelUp,
		BookDungeonDrop,
		Collection,
		CollectionGetReward,
		DailyLoginEvent,
		DailyLoginEventGetReward,
		GuildCreate,
		GuildNation,
		GuildAgitEmblemChange,
		GuildBossBattleResultDamageMeter,
		GuildBossCurrentReward,
		GuildBoss_CurrentRewardInfo,
		GuildBossHistory,
		GuildBossKillNew,
		GuildBossRanking,
		GuildBossReward,
	}

	private class PopupInfo
	{
		public PopupType _type;
		public GameObject _obj;
		public PopupBase _script;
	}

	private static PopupManager _instance = null;

	public static PopupManager Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new PopupManager();
			}
			return _instance;
		}
	}

	private GameObject _popupRoot = null;
	private List<PopupInfo> _popupList = new List<PopupInfo>();

	private GameObject GetPopupRoot()
	{
		if (_popupRoot == null)
		{
			_popupRoot = new GameObject("PopupRoot");
		}
		return _popupRoot;
	}

	/// <summary>
	/// Drops the popups destroyed from outside.
	/// </summary>
	private void Refresh()
	{
		_popupList.RemoveAll(info => info._obj == null);
	}

	/// <summary>
	/// Opens the popup of `type` on top. Unless `isMulti`, an open popup of the same type is closed
	/// first, so only one of it is open.
	/// </summary>
	public T Show<T>(PopupType type, Define.PopupAnimation anim = Define.PopupAnimation.Open, bool isMulti = false) where T : PopupBase
	{
		Refresh();

		if (!isMulti)
		{
			GameObject open = GetPopup(type);
			if (open != null)
			{
				Close(open, Define.PopupAnimation.None);
			}
		}

		GameObject prefab = Resources.Load<GameObject>("Popup/" + type.ToString());
		if (prefab == null)
		{
			Log.Error("PopupManager.Show no view Popup/" + type.ToString());
			return null;
		}

		GameObject obj = NGUITools.AddChild(GetPopupRoot(), prefab);
		obj.name = type.ToString();

		T script = obj.GetComponent<T>();
		if (script == null)
		{
			script = obj.AddComponent<T>();
		}
		script._popupType = type;

		SceneDirector.BuildButtonMessage(obj, script, "Message");

		PopupInfo info = new PopupInfo();
		info._type = type;
		info._obj = obj;
		info._script = script;
		_popupList.Add(info);

		Log.Normal("PopupManager.Show " + type.ToString());
		return script;
	}

	public void Close(GameObject popup)
	{
		Close(popup, Define.PopupAnimation.Close);
	}

	public void Close(GameObject popup, Define.PopupAnimation anim)
	{
		if (popup == null)
			return;

		_popupList.RemoveAll(info => info._obj == popup);
		GameObject.Destroy(popup);
		Refresh();
	}

	/// <summary>
	/// Closes the topmost open popup of `type`.
	/// </summary>
	public void Close(PopupType type, Define.PopupAnimation anim)
	{
		GameObject popup = GetPopup(type);
		if (popup != null)
		{
			Close(popup, anim);
		}
	}

	public void CloseAll()
	{
		Refresh();
		for (int i = _popupList.Count - 1; i >= 0; i--)
		{
			GameObject.Destroy(_popupList[i]._obj);
		}
		_popupList.Clear();
	}

	/// <summary>
	/// The topmost open popup of `type`, or null.
	/// </summary>
	public GameObject GetPopup(PopupType type)
	{
		Refresh();
		for (int i = _popupList.Count - 1; i >= 0; i--)
		{
			if (_popupList[i]._type == type)
				return _popupList[i]._obj;
		}
		return null;
	}

	public T GetPopupScript<T>(PopupType type) where T : PopupBase
	{
		GameObject popup = GetPopup(type);
		if (popup == null)
			return null;
		return popup.GetComponent<T>();
	}

	/// <summary>
	/// The back key: the topmost popup handles it. true = handled.
	/// </summary>
	public bool BackKey()
	{
		Refresh();
		if (_popupList.Count < 1)
			return false;

		PopupBase top = _popupList[_popupList.Count - 1]._script;
		if (top == null)
			return false;
		return top.AndroidBackButton();
	}
}
