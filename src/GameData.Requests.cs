using System;
using System.Collections.Generic;

/// <summary>
/// The player's state the request group keeps: rumor, shop banners, dimension data, the
/// other world being looked at and friend-battle times.
/// </summary>
public partial class GameData
{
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
}
