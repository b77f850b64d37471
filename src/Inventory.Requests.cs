using System;
using System.Collections.Generic;

/// <summary>
/// What the state and test requests keep in the inventory: tutorials, scenarios, mail storage,
/// suppressors, the other world (cities, guard posts, tiles), worlds, essences and monsters.
/// </summary>
public partial class Inventory
{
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
    public void inventoryClear()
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
}
