using UnityEngine;
using System;
using System.Collections.Generic;

public partial class Inventory
{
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
}
