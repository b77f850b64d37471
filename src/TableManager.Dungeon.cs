/*
 * Loads the dungeon tables and answers lookups on them. LoadDungeonTables is called from LoadTable
 * and replaces each collection with a freshly read one. Id lookups use dictionaries keyed by the
 * row's _index and return null when the id has no row. Stat, state and extension queries scan
 * lists instead. GetDungeonState depends on the descending sort done at load time. After loading,
 * the saved dungeon monster filter is reset when game data exists.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class TableManager
{
    /// <summary>
    /// LoadTableDictionary writes rows by key, so when two rows share an _index the later one is
    /// kept.
    /// </summary>
    private Dictionary<int, DesignDungeon> _dicDesignDungeon = new Dictionary<int, DesignDungeon>();
    private Dictionary<int, DesignDungeonGrade> _dicDesignDungeonGrade = new Dictionary<int, DesignDungeonGrade>();
    private List<DesignDungeonStat> _listDesignDungeonStat = new List<DesignDungeonStat>();
    private List<DesignDungeonState> _listDesignDungeonState = new List<DesignDungeonState>();
    private List<DesignDungeonExtend> _listDesignDungeonExtend = new List<DesignDungeonExtend>();
    private Dictionary<int, DesignResourceType> _dicDesignResourceType = new Dictionary<int, DesignResourceType>();
    private Dictionary<int, DesignRelicType> _dicDesignRelicType = new Dictionary<int, DesignRelicType>();
    private Dictionary<int, DesignMonsterConditionPenalty> _dicDesignMonsterConditionPenalty = new Dictionary<int, DesignMonsterConditionPenalty>();
    /// <summary>
    /// Unlike its neighbours this field is public. A reload assigns a new dictionary, so a
    /// reference taken earlier keeps the old rows.
    /// </summary>
    public Dictionary<int, DesignAdventurer> _dicDesignAdventurer = new Dictionary<int, DesignAdventurer>();
    private Dictionary<int, DesignWorld> _dicDesignWorld = new Dictionary<int, DesignWorld>();

    public void LoadDungeonTables()
    {
        _dicDesignDungeon = LoadTableDictionary("Dungeon", (DesignDungeon row) => row._index);

        _dicDesignDungeonGrade = LoadTableDictionary("DungeonGrade", (DesignDungeonGrade row) => row._index);

        _listDesignDungeonStat = LoadTable<DesignDungeonStat>("DungeonStat");

        // Highest threshold first, so GetDungeonState takes the first one reached.
        _listDesignDungeonState = LoadTable<DesignDungeonState>("DungeonState");
        // List.Sort is not stable, so rows with equal _minPercent may end up in either order.
        _listDesignDungeonState.Sort((a, b) => b._minPercent.CompareTo(a._minPercent));

        _listDesignDungeonExtend = LoadTable<DesignDungeonExtend>("DungeonExtend");

        _dicDesignResourceType = LoadTableDictionary("ResourceType", (DesignResourceType row) => row._index);

        _dicDesignRelicType = LoadTableDictionary("RelicType", (DesignRelicType row) => row._index);

        _dicDesignMonsterConditionPenalty = LoadTableDictionary("MonsterConditionPenalty", (DesignMonsterConditionPenalty row) => row._index);

        _dicDesignAdventurer = LoadTableDictionary("Adventurer", (DesignAdventurer row) => row._index);

        _dicDesignWorld = LoadTableDictionary("World", (DesignWorld row) => row._index);

        // The saved monster filter selects every adventurer, so it is set again once they are known.
        if (null != Global.Instance && null != Global.Instance._GameData)
            Global.Instance._GameData._dungeonMonsterFilter.reset();
    }

    public DesignDungeon GetDungeon(int id)
    {
        DesignDungeon design = null;
        _dicDesignDungeon.TryGetValue(id, out design);
        return design;
    }

    public List<DesignDungeon> GetDungeonList()
    {
        // Returns a copy, so callers may change it without touching the table. Its order is the
        // dictionary's enumeration order, not sorted by id.
        return new List<DesignDungeon>(_dicDesignDungeon.Values);
    }

    public DesignDungeonGrade GetDungeonGrade(int grade)
    {
        DesignDungeonGrade design = null;
        _dicDesignDungeonGrade.TryGetValue(grade, out design);
        return design;
    }

    // Stars a stat value earns: the highest step it reaches, 0 below the first.
    public int GetDungeonStatStar(DesignDungeonStat.StatType type, int value)
    {
        // The rows need not be ordered because the largest qualifying star is kept. With rows
        // (value 10, star 1) and (value 30, star 2) of one type, a value of 25 gives 1, 30 gives 2
        // and 5 gives 0.
        int star = 0;
        foreach (DesignDungeonStat row in _listDesignDungeonStat)
        {
            if (row._type == type && row._value <= value && row._star > star)
                star = row._star;
        }
        return star;
    }

    // The state of the highest threshold the occupancy reaches; the lowest state below them all.
    public DesignDungeonState GetDungeonState(int percent)
    {
        // With thresholds 80, 50 and 0 in that sorted order, a percent of 65 skips 80 and returns
        // the 50 row.
        foreach (DesignDungeonState row in _listDesignDungeonState)
        {
            if (row._minPercent <= percent)
                return row;
        }
        // This line is reached only when the percent is below every threshold, so the last row is
        // the lowest one. An empty table gives null.
        return (0 < _listDesignDungeonState.Count) ? _listDesignDungeonState[_listDesignDungeonState.Count - 1] : null;
    }

    public DesignDungeonExtend GetDungeonExtend(int type, int level)
    {
        // A linear scan in which the first row matching both type and level wins. Null means that
        // level has no row.
        foreach (DesignDungeonExtend row in _listDesignDungeonExtend)
        {
            if (row._type == type && row._level == level)
                return row;
        }
        return null;
    }

    public DesignResourceType GetResourceType(int type)
    {
        DesignResourceType design = null;
        _dicDesignResourceType.TryGetValue(type, out design);
        return design;
    }

    public DesignRelicType GetRelicType(int type)
    {
        DesignRelicType design = null;
        _dicDesignRelicType.TryGetValue(type, out design);
        return design;
    }

    public DesignMonsterConditionPenalty GetMonsterConditionPenalty(int condition)
    {
        DesignMonsterConditionPenalty design = null;
        _dicDesignMonsterConditionPenalty.TryGetValue(condition, out design);
        return design;
    }

    // The worlds where exploring can find this dungeon, by world id.
    public Dictionary<int, DesignWorld> GetExploreDungeonFromDungeonIdToWorldList(int dungeonId)
    {
        Dictionary<int, DesignWorld> worlds = new Dictionary<int, DesignWorld>();
        // The keys come from _dicDesignWorld, so Add cannot meet a duplicate. A dungeon that is in
        // no world's list gives an empty dictionary.
        foreach (KeyValuePair<int, DesignWorld> world in _dicDesignWorld)
        {
            if (world.Value._exploreDungeonList.Contains(dungeonId))
                worlds.Add(world.Key, world.Value);
        }
        return worlds;
    }
}
