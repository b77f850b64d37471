using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The signed-in player's state, filled by the login reply and the requests.
/// </summary>
public class GameData
{
	public int _userId;
	public long _gold;
	public long _cash;
	public long _eventCash;
	public int _honorPoint;
	public int _actionPoint;
	public int _titleId;

	/// <summary>
	/// Number of item stacks the inventory holds at most.
	/// </summary>
	public int _itemMaxCount = 200;

	public Inventory _inventory = new Inventory();
	public ExpeditionInfo _expeditionInfo = new ExpeditionInfo();

	/// <summary>
	/// True when addCount more stacks would pass the inventory's room (0: it is already full).
	/// </summary>
	public bool isItemFull(int addCount)
	{
		return _inventory.GetItemStackCount() + addCount >= _itemMaxCount;
	}

	#region Collections and the guild

	// Running event collections, by id (times UTC plus 9 hours).
	public Dictionary<int, DesignCollection> _eventCollections = new Dictionary<int, DesignCollection>();
	// The player's album: every unit collected, with the best grade, level and enchant reached.
	public List<DesignCollection.DataCollection> _collections = new List<DesignCollection.DataCollection>();
	// Ids of the collections whose reward was claimed.
	public List<int> _collectionRewards = new List<int>();

	public long _guildId;
	public string _guildName;
	public AgitData _agit = new AgitData();

	/// <summary>
	/// Kept from the login reply.
	/// </summary>
	public void setCollectionData(List<DesignCollection> eventCollections, List<DesignCollection.DataCollection> collections, List<int> collectionRewards)
	{
		_eventCollections.Clear();
		if (eventCollections != null)
		{
			foreach (DesignCollection data in eventCollections)
				_eventCollections[data._id] = data;
		}

		_collections = (collections != null) ? collections : new List<DesignCollection.DataCollection>();
		_collectionRewards = (collectionRewards != null) ? collectionRewards : new List<int>();
	}

	#endregion

	#region The dungeon monster filter

    // The monster list filter of the dungeon popups; everything selected until the player edits it.
    public PopupDungeonMonsterFilter.FilterInfo _dungeonMonsterFilter = NewDungeonMonsterFilter();

    private static PopupDungeonMonsterFilter.FilterInfo NewDungeonMonsterFilter()
    {
        PopupDungeonMonsterFilter.FilterInfo filter = new PopupDungeonMonsterFilter.FilterInfo();
        filter.reset();
        return filter;
    }

	#endregion

	#region The player's settings kept on the server (PopupOption, WWWOptionChange).

	public bool _pushEnable = true;
	public bool _pushWorldBossEnable = true;
	public bool _isPvpAutoSave = true;

	#endregion

	#region Rumor, shop banners, dimension data, the other world being looked at and friend-battle times.

    public RumorData _curRumor = new RumorData();

    // Sorted by _orderNumber (WWWGetShopBanner).
    public List<ShopBanner> _shopBannerList = new List<ShopBanner>();

    public int _dimensionCubeAP = 0;
    public List<int> _dimensionCompleteList = new List<int>();
    public int _focusDimensionFragmentStage = 1;
    public int _dimensionFragmentAfterScenario = 0;
    // Stage -> fragment progress of that stage.
    public Dictionary<short, int> _dimensionFragmentInfo = new Dictionary<short, int>();

    // The other-world city WWWGetTile asks for.
    public int _otherWorldID = 0;
    public int _otherWorldCityID = 0;
    public long _otherWorldCityIdx = 0;
    public bool _otherWorldIsNew = false;

    public List<FriendsBattleTimeData> _friendsBattleTimeList = new List<FriendsBattleTimeData>();

	#endregion

	#region Set when the player left the income ranking for another town, so that the town opens the ranking again on return.

	public bool _isOtherWorldFromIncomeRanking = false;

	#endregion
}
