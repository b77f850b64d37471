using System.Collections.Generic;

/// <summary>
/// Town part: the town state, its facility slots, industries and the owned town and facility themes.
/// </summary>
public partial class Inventory
{
	public TownState _townState = new TownState();
	private List<Town> _townList = new List<Town>();
	private List<int> _ownTownThemaList = new List<int>();
	private List<int> _ownFacilityThemaList = new List<int>();

	/// <summary>
	/// isMine false during an expedition gives the visited town.
	/// </summary>
	public TownState GetTownState(bool isMine)
	{
		if (false == isMine && Global.Instance._GameData._expeditionInfo._isExpedition && null != Global.Instance._GameData._expeditionInfo._townState)
			return Global.Instance._GameData._expeditionInfo._townState;

		return _townState;
	}

	/// <summary>
	/// Login: the town state and the themes owned.
	/// </summary>
	public void SetTownState(TownStatePramOutPutData data)
	{
		if (null == data)
			return;

		_townState.Set(data);
		if (null != data._townThemaList)
			_ownTownThemaList = new List<int>(data._townThemaList);
		if (null != data._facilityThemaList)
			_ownFacilityThemaList = new List<int>(data._facilityThemaList);
	}

	public List<Town> GetTownList()
	{
		return _townList;
	}

	/// <summary>
	/// Never null: an empty slot gives a record with _idx 0.
	/// </summary>
	public Town GetTownFacility(short slot)
	{
		Town town = _townList.Find(x => x._slot == slot);
		if (null == town)
		{
			town = new Town();
			town._slot = slot;
		}
		return town;
	}

	public void setTownListData(List<GetTownPramOutPutData> list)
	{
		_townList.Clear();
		if (null == list)
			return;

		foreach (GetTownPramOutPutData data in list)
			SetTown(data);
	}

	/// <summary>
	/// Keeps the record in its slot (replacing the one there); _idx 0 empties the slot.
	/// </summary>
	public void SetTown(GetTownPramOutPutData data)
	{
		if (null == data)
			return;

		_townList.RemoveAll(x => x._slot == data._slot);
		if (0 >= data._idx)
			return;

		Town town = new Town();
		town.Set(data);
		_townList.Add(town);
	}

	/// <summary>
	/// An industry runs while its facility stands; null when the industry has no row.
	/// </summary>
	public Industry GetIndustry(int industryId)
	{
		DesignIndustry design = TableManager.Instance.getIndustry(industryId);
		if (null == design)
			return null;

		Industry industry = new Industry();
		industry._index = industryId;
		foreach (Town town in _townList)
		{
			if (town._facilityId == design._needFacility && industry._level < town._level)
			{
				industry._isEnable = true;
				industry._level = town._level;
			}
		}
		return industry;
	}

	/// <summary>
	/// True when the alchemy facility stands idle (no production _period set and enabled): the town
	/// then shows its NotWorking marker.
	/// </summary>
	public bool CheckFacilityAlchemyWorking(int facilityId)
	{
		Town town = _townList.Find(x => x._facilityId == facilityId);
		if (null == town)
			return false;

		return false == (town._isEnable && 0 < town._period);
	}

	/// <summary>
	/// True when the pub has new visitors to show.
	/// </summary>
	public bool isPubUpdate()
	{
		DesignFacility pub = TableManager.Instance.GetFacilityPub();
		if (null == pub)
			return false;

		Town town = _townList.Find(x => x._facilityId == pub._index);
		return null != town && town._isUpdate;
	}

	/// <summary>
	/// A facility's default theme is always owned.
	/// </summary>
	public bool CheckFacilityThema(int facilityThemaId, int facilityId)
	{
		DesignFacilityImage image = TableManager.Instance.GetFacilityImage(facilityThemaId);
		if (null == image || image._facilityId != facilityId)
			return false;

		if (image._default)
			return true;

		return _ownFacilityThemaList.Contains(facilityThemaId);
	}

	public void SetFacilityThema(GetFacilityThemaOutPutData data)
	{
		if (null != data && false == _ownFacilityThemaList.Contains(data._facilityThemaId))
			_ownFacilityThemaList.Add(data._facilityThemaId);
	}

	/// <summary>
	/// The default town theme (GameConfig TOWNTHEMA_DEFAULT) is always owned.
	/// </summary>
	public bool CheckTownThema(int townThemaId)
	{
		int defaultThema = 0;
		int.TryParse(TableManager.GameConfig("TOWNTHEMA_DEFAULT"), out defaultThema);
		if (townThemaId == defaultThema)
			return true;

		return _ownTownThemaList.Contains(townThemaId);
	}

	public void SetTownThema(GetTownThemaOutPutData data)
	{
		if (null != data && false == _ownTownThemaList.Contains(data._townThemaId))
			_ownTownThemaList.Add(data._townThemaId);
	}
}
