/*
 * Each stat getter fetches the design row for _dungeonId from TableManager on every call, so that
 * id must exist in the table. The value is derived from that row and is not cached here.
 */
using UnityEngine;
using System;

/// <summary>
/// One dungeon the player owns. Its stats are the design's base values grown by the extend level.
/// </summary>
[Serializable]
public class Dungeon
{
    public long _idx;
    public int _dungeonId;
    public int _extend;

    public long _monSlot1;
    public long _monSlot2;
    public long _monSlot3;
    public long _charSlot1;

    public long _reservesRemain;
    public long _reservesLimit;

    public DesignDungeon GetDesignDungeon()
    {
        return TableManager.Instance.GetDungeon(_dungeonId);
    }

    public int GetSize()
    {
        DesignDungeon design = GetDesignDungeon();
        // Example: _size 10, _growSize 2 and _extend 3 give 10 + 3 * 2 = 16.
        return design._size + (_extend * design._growSize);
    }

    public int GetStyle()
    {
        DesignDungeon design = GetDesignDungeon();
        return design._style + (_extend * design._growStyle);
    }

    public int GetResource()
    {
        DesignDungeon design = GetDesignDungeon();
        return design._resource + (_extend * design._growResource);
    }

    public int GetRelic()
    {
        DesignDungeon design = GetDesignDungeon();
        return design._relic + (_extend * design._growRelic);
    }

    // At the grade's maximum extend.
    public int GetMaxResource()
    {
        DesignDungeon design = GetDesignDungeon();
        // Uses the grade's _maxExtend in place of _extend, so the result is the ceiling that
        // GetResource reaches at full extension, whatever the current level.
        return design._resource + (design.GetDesignDungeonGrade()._maxExtend * design._growResource);
    }

    public int GetMaxRelic()
    {
        DesignDungeon design = GetDesignDungeon();
        return design._relic + (design.GetDesignDungeonGrade()._maxExtend * design._growRelic);
    }

    public bool EmptyReserves()
    {
        // Zero or any negative remainder counts as empty.
        return 0 >= _reservesRemain;
    }
}
