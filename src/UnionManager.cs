using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps the player's unions (from WWWGetUnion / WWWTestUnion), the progress of their conditions
/// and the guard post count they read.
/// </summary>
public class UnionManager
{
    private static UnionManager _instance = null;
    public static UnionManager Instance
    {
        get
        {
            if (null == _instance)
            {
                _instance = new UnionManager();
            }
            return _instance;
        }
    }

    // Set once the full union list has been received; later WWWGetUnion calls ask for one union.
    public bool _callGetUnion = false;

    public List<UnionDataParam> _unionList = new List<UnionDataParam>();
    public List<UnionDataParam> _establishedList = new List<UnionDataParam>();
    public Dictionary<DesignUnion.Condition, int> _progressCount = new Dictionary<DesignUnion.Condition, int>();
    public int _guardPostCount = 0;

    public void setUnionListData(List<UnionDataParam> list)
    {
        foreach (UnionDataParam data in list)
        {
            Add(data);
        }
        _callGetUnion = true;
    }

    /// <summary>
    /// Replaces the union with the same id, or adds it.
    /// </summary>
    public void Add(UnionDataParam data)
    {
        int index = _unionList.FindIndex(x => x._unionId == data._unionId);
        if (0 <= index)
        {
            _unionList[index] = data;
        }
        else
        {
            _unionList.Add(data);
        }
    }

    /// <summary>
    /// Rebuilds the established list from the stored unions.
    /// </summary>
    public void UpdateState()
    {
        _establishedList = _unionList.FindAll(x => x._isEstablished);
    }

    public List<UnionDataParam> GetEstablishedUnionList()
    {
        return _unionList.FindAll(x => x._isEstablished);
    }

    /// <summary>
    /// Sets the progress of a condition to a fixed count (not added to the old one).
    /// </summary>
    public void SendFixProgressCount(DesignUnion.Condition condition, int target, int count)
    {
        _progressCount[condition] = count;
    }

    public void CheckGuardPostCount()
    {
        _guardPostCount = Global.Instance.GetInventory()._guardPostList.Count;
    }
}
