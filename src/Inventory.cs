using System.Collections.Generic;
using System;
using UnityEngine;

/// <summary>
/// The player's belongings.
/// </summary>
public class Inventory
{
	private List<BaseObject> _itemList = new List<BaseObject>();

	public IEnumerable<BaseObject> getItemList()
	{
		return _itemList;
	}

	public int GetItemStackCount()
	{
		return _itemList.Count;
	}

	/// <summary>
	/// Item 1 is gold, item 2 cash (paid and event cash together), item 3 action points; any other id sums its stacks.
	/// </summary>
	public long GetItemCount(int itemId)
	{
		if (itemId == (int)Item.eCode.GOLD)
		{
			return Global.Instance._GameData._gold;
		}
		if (itemId == (int)Item.eCode.CASH)
		{
			return Global.Instance._GameData._cash + Global.Instance._GameData._eventCash;
		}
		if (itemId == (int)Item.eCode.ACTION_POINT)
		{
			return Global.Instance._GameData._actionPoint;
		}

		long count = 0;
		foreach (BaseObject baseItem in _itemList)
		{
			Item item = baseItem as Item;
			if (item != null && item._designId == itemId)
			{
				count += item._count;
			}
		}
		return count;
	}

	/// <summary>
	/// The server sends the new totals of the items that changed; a total of 0 removes the item.
	/// </summary>
	public void changeItemListData(List<Item> list)
	{
		if (list == null)
			return;

		foreach (Item item in list)
		{
			if (item._designId == (int)Item.eCode.GOLD)
			{
				Global.Instance._GameData._gold = item._count;
				continue;
			}
			if (item._designId == (int)Item.eCode.CASH)
			{
				Global.Instance._GameData._cash = item._count;
				continue;
			}

			_itemList.RemoveAll(x => (x as Item) != null && (x as Item)._designId == item._designId);
			if (item._count > 0)
			{
				_itemList.Add(item);
			}
		}
	}

	#region The login event

	public int _loginEventID;
	public DateTime _loginEventStartTime;
	private Dictionary<byte, GetLoginEventOutPutData> _loginEventRewards = new Dictionary<byte, GetLoginEventOutPutData>();

	/// <summary>
	/// Kept from the login reply: the event id, the player's own start and the days claimed.
	/// </summary>
	public void setLoginEventData( int loginEventID, DateTime startTime, List<GetLoginEventOutPutData> rewards )
	{
		_loginEventID = loginEventID;
		_loginEventStartTime = startTime;
		_loginEventRewards.Clear();
		if( rewards == null )
			return;
		foreach( GetLoginEventOutPutData data in rewards )
			_loginEventRewards[data._day] = data;
	}

	public DateTime GetLoginEventStartTime()
	{
		return _loginEventStartTime;
	}

	/// <summary>
	/// Day 1 is the player's start day; server time is UTC plus 9 hours.
	/// </summary>
	public byte GetLoginEventToday()
	{
		TimeSpan span = DateTime.UtcNow.AddHours( 9 ) - _loginEventStartTime;
		if( span.TotalDays < 0 )
			return 0;
		return (byte)Math.Min( byte.MaxValue, (int)span.TotalDays + 1 );
	}

	/// <summary>
	/// Day 0 is the final reward; null when the player has no entry for the day.
	/// </summary>
	public GetLoginEventOutPutData GetLoginEventReward( byte day )
	{
		GetLoginEventOutPutData data = null;
		_loginEventRewards.TryGetValue( day, out data );
		return data;
	}

	public void SetLoginEventReward( byte day )
	{
		GetLoginEventOutPutData data = GetLoginEventReward( day );
		if( data == null )
		{
			data = new GetLoginEventOutPutData();
			data._day = day;
			_loginEventRewards.Add( day, data );
		}
		data._checkDayReward = true;
	}

	/// <summary>
	/// The days claimed, the final reward (day 0) not counted.
	/// </summary>
	public int GetLoginEventSuccessCount()
	{
		int count = 0;
		foreach( GetLoginEventOutPutData data in _loginEventRewards.Values )
		{
			if( data._day > 0 && data._checkDayReward )
				count++;
		}
		return count;
	}

	#endregion

	#region Dungeons

    private List<Dungeon> _dungeonList = new List<Dungeon>();
    private int _maxDungeonCount = 0;
    // Active dungeon events by dungeon index.
    public Dictionary<long, DungeonEvent> _dicDungeonEvent = new Dictionary<long, DungeonEvent>();
    private List<int> _popularMonsterList = new List<int>();
    // The monsters and keepers placed in the dungeons.
    private List<Monster> _dungeonMonsterList = new List<Monster>();
    private List<Character> _dungeonCharacterList = new List<Character>();

    public void setDungeonListData(List<Dungeon> dungeonList, int maxDungeonCount)
    {
        _dungeonList.Clear();
        if (null != dungeonList)
            _dungeonList.AddRange(dungeonList);
        _maxDungeonCount = maxDungeonCount;
    }

    // Replaces the dungeon of the same index (after a remodel), or adds it.
    public void setDungeonData(Dungeon dungeon)
    {
        int pos = _dungeonList.FindIndex(d => d._idx == dungeon._idx);
        if (0 <= pos)
            _dungeonList[pos] = dungeon;
        else
            _dungeonList.Add(dungeon);
    }

    public void setDungeonEventListData(List<DungeonEventData> eventList)
    {
        _dicDungeonEvent.Clear();
        if (null == eventList)
            return;

        foreach (DungeonEventData data in eventList)
        {
            DungeonEvent evt = null;
            if (1 == data._type)
                evt = new DungeonEventAttacked();
            else if (2 == data._type)
                evt = new DungeonEventCollapse();
            else if (3 == data._type)
                evt = new DungeonEventStrike();
            else
                continue;

            evt._dungeonIdx = data._dungeonIdx;
            evt._endTime = DateTime.Now.AddSeconds(data._remainTime);
            _dicDungeonEvent[data._dungeonIdx] = evt;
        }
    }

    public void setPopularMonsterList(List<int> popularMonsterList)
    {
        _popularMonsterList.Clear();
        if (null != popularMonsterList)
            _popularMonsterList.AddRange(popularMonsterList);
    }

    public void setDungeonMonsterListData(List<Monster> monsterList, List<Character> characterList)
    {
        _dungeonMonsterList.Clear();
        if (null != monsterList)
            _dungeonMonsterList.AddRange(monsterList);
        _dungeonCharacterList.Clear();
        if (null != characterList)
            _dungeonCharacterList.AddRange(characterList);
    }

    // null for an empty slot (0) or an unknown index.
    public Monster GetMonsterData(long idx)
    {
        return _dungeonMonsterList.Find(m => m._idx == idx);
    }

    public Character GetCharacterData(long idx)
    {
        return _dungeonCharacterList.Find(c => c._idx == idx);
    }

    public List<Monster> getDungeonMonsterList()
    {
        return _dungeonMonsterList;
    }

    public List<Dungeon> getDungeonList()
    {
        return _dungeonList;
    }

    public Dungeon GetDungeon(long idx)
    {
        return _dungeonList.Find(d => d._idx == idx);
    }

    // Only the player's own dungeons are held here, so this is GetDungeon.
    public Dungeon GetDungeonOnlyOwner(long idx)
    {
        return GetDungeon(idx);
    }

    public int GetDungeonCount()
    {
        return _dungeonList.Count;
    }

    public int GetMaxDungeonCount()
    {
        return _maxDungeonCount;
    }

    public bool isPopularMonster(int designMonsterIndex)
    {
        return _popularMonsterList.Contains(designMonsterIndex);
    }

	#endregion

	#region Shop purchase counts (WWWGetShopBuyCount, WWWGetShopBuyCountForStep, WWWBuyItem) and the running camp ticket.

	private Dictionary<int, GetShopBuyCountData> _shopBuyCount = new Dictionary<int, GetShopBuyCountData>();
	private Dictionary<int, GetShopBuyCountForStepData> _shopBuyCountForStep = new Dictionary<int, GetShopBuyCountForStepData>();

	/// <summary>
	/// Seconds left on the camp ticket (WWWGetTicketWorldCamp); 0 when none runs.
	/// </summary>
	public double _campTicketRemainSec = 0;

	/// <summary>
	/// null when the shop row was never bought.
	/// </summary>
	public GetShopBuyCountData GetShopBuyCount(int shopId)
	{
		GetShopBuyCountData data;
		if (_shopBuyCount.TryGetValue(shopId, out data))
		{
			return data;
		}
		return null;
	}

	/// <summary>
	/// Each entry replaces the count of its shop row. _limitTime (last buy, UTC+9) is rebuilt from
	/// _limitTimeDouble, milliseconds since 1970; below 1 means unset.
	/// </summary>
	public void AddShopBuyCount(List<GetShopBuyCountData> list)
	{
		if (list == null)
			return;

		foreach (GetShopBuyCountData data in list)
		{
			data._limitTime = Util.gettimeof64bit(data._limitTimeDouble);
			_shopBuyCount[data._shopId] = data;
		}
	}

	public GetShopBuyCountForStepData GetShopBuyCountForStep(int shopId)
	{
		GetShopBuyCountForStepData data;
		if (_shopBuyCountForStep.TryGetValue(shopId, out data))
		{
			return data;
		}
		return null;
	}

	/// <summary>
	/// As AddShopBuyCount, for the step shop; _buyTime from _buyTimeDouble.
	/// </summary>
	public void AddShopBuyCountForStep(List<GetShopBuyCountForStepData> list)
	{
		if (list == null)
			return;

		foreach (GetShopBuyCountForStepData data in list)
		{
			data._buyTime = Util.gettimeof64bit(data._buyTimeDouble);
			_shopBuyCountForStep[data._shopId] = data;
		}
	}

	#endregion

	#region Tutorials, scenarios, mail storage, suppressors, the other world (cities, guard posts, tiles), worlds, essences and monsters.

    public List<int> _tutorialList = new List<int>();
    public List<int> _scenarioList = new List<int>();

    public List<Storage> _storageList = new List<Storage>();
    public int _normalStorageCount = 0;
    public int _auctionStorageCount = 0;
    public int _masterStorageCount = 0;
    public int _normalStorageLastIdx = 0;
    public int _auctionStorageLastIdx = 0;
    public int _masterStorageLastIdx = 0;

    public List<SuppressorData> _suppressorList = new List<SuppressorData>();

    public List<CityInfoData> _cityInfoList = new List<CityInfoData>();
    public List<GuardpostPramOutPutData> _guardPostList = new List<GuardpostPramOutPutData>();
    public List<TilePramOutPutData> _otherWorldTileList = new List<TilePramOutPutData>();

    public List<GetWorldPramOutPutData> _worldList = new List<GetWorldPramOutPutData>();
    public List<EssenceData> _essenceList = new List<EssenceData>();
    public List<GetMonsterPramOutPutData> _monsterList = new List<GetMonsterPramOutPutData>();

    public void AddTutorial(int id)
    {
        if (false == _tutorialList.Contains(id))
        {
            _tutorialList.Add(id);
        }
    }

    public void RemoveTutorial(int id)
    {
        _tutorialList.Remove(id);
    }

    public void ClearTutorial()
    {
        _tutorialList.Clear();
    }

    public void AddScenario(int id)
    {
        if (false == _scenarioList.Contains(id))
        {
            _scenarioList.Add(id);
        }
    }

    public void ClearScenario()
    {
        _scenarioList.Clear();
    }

    /// <summary>
    /// Empties the mail storage before its first page is loaded again.
    /// </summary>
    public void clearStorageList()
    {
        _storageList.Clear();
    }

    /// <summary>
    /// Appends one page of mail storage.
    /// </summary>
    public void setStorageListData(List<Storage> list)
    {
        _storageList.AddRange(list);
    }

    public void setStorageCount(int normalCount, int auctionCount, int masterCount, int normalLastIdx, int auctionLastIdx, int masterLastIdx)
    {
        _normalStorageCount = normalCount;
        _auctionStorageCount = auctionCount;
        _masterStorageCount = masterCount;
        _normalStorageLastIdx = normalLastIdx;
        _auctionStorageLastIdx = auctionLastIdx;
        _masterStorageLastIdx = masterLastIdx;
    }

    public void SetSuppressorData(SuppressorData data)
    {
        int index = _suppressorList.FindIndex(x => x._idx == data._idx);
        if (0 <= index)
        {
            _suppressorList[index] = data;
        }
        else
        {
            _suppressorList.Add(data);
        }
    }

    public void SetCityInfo(CityInfoData data)
    {
        int index = _cityInfoList.FindIndex(x => x._worldId == data._worldId && x._cityId == data._cityId);
        if (0 <= index)
        {
            _cityInfoList[index] = data;
        }
        else
        {
            _cityInfoList.Add(data);
        }
    }

    public void SetGuardPost(GuardpostPramOutPutData data)
    {
        int index = _guardPostList.FindIndex(x => x._idx == data._idx);
        if (0 <= index)
        {
            _guardPostList[index] = data;
        }
        else
        {
            _guardPostList.Add(data);
        }
    }

    /// <summary>
    /// The tiles of the cities in the list replace the ones stored for those cities.
    /// </summary>
    public void setOtherWorldTileListData(List<TilePramOutPutData> list)
    {
        foreach (TilePramOutPutData data in list)
        {
            _otherWorldTileList.RemoveAll(x => x._worldId == data._worldId && x._cityId == data._cityId);
        }
        foreach (TilePramOutPutData data in list)
        {
            SetOtherWorldTile(data);
        }
    }

    public void SetOtherWorldTile(TilePramOutPutData data)
    {
        data._fortLimit = Util.gettimeof64bit(data._fortLimitDouble);
        int index = _otherWorldTileList.FindIndex(x => x._idx == data._idx);
        if (0 <= index)
        {
            _otherWorldTileList[index] = data;
        }
        else
        {
            _otherWorldTileList.Add(data);
        }
    }

    public void setWorldListData(List<GetWorldPramOutPutData> list)
    {
        _worldList.Clear();
        _worldList.AddRange(list);
    }

    /// <summary>
    /// The essence indexes the stored worlds hold (0 = none).
    /// </summary>
    public List<long> GetEssenceIdxListFromWorld()
    {
        List<long> list = new List<long>();
        foreach (GetWorldPramOutPutData data in _worldList)
        {
            if (0 < data._essenceIdx)
            {
                list.Add(data._essenceIdx);
            }
        }
        return list;
    }

    public void SetEssence(EssenceData data)
    {
        int index = _essenceList.FindIndex(x => x._idx == data._idx);
        if (0 <= index)
        {
            _essenceList[index] = data;
        }
        else
        {
            _essenceList.Add(data);
        }
    }

    /// <summary>
    /// isAdd false replaces the whole list; true replaces entries with the same index and adds the rest.
    /// </summary>
    public void setMonsterListData(List<GetMonsterPramOutPutData> list, bool isAdd)
    {
        if (false == isAdd)
        {
            _monsterList.Clear();
        }
        foreach (GetMonsterPramOutPutData data in list)
        {
            int index = _monsterList.FindIndex(x => x._idx == data._idx);
            if (0 <= index)
            {
                _monsterList[index] = data;
            }
            else
            {
                _monsterList.Add(data);
            }
        }
    }

	#endregion

	#region The town state, its facility slots, industries and the owned town and facility themes.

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
	/// True while the alchemy facility's work is running (enabled, with a production _period set).
	/// </summary>
	public bool CheckFacilityAlchemyWorking(int facilityId)
	{
		Town town = _townList.Find(x => x._facilityId == facilityId);
		if (null == town)
			return false;

		return town._isEnable && 0 < town._period;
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

	#endregion
}
