using UnityEngine;

public partial class GameData
{
    // The monster list filter of the dungeon popups; everything selected until the player edits it.
    public PopupDungeonMonsterFilter.FilterInfo _dungeonMonsterFilter = NewDungeonMonsterFilter();

    private static PopupDungeonMonsterFilter.FilterInfo NewDungeonMonsterFilter()
    {
        PopupDungeonMonsterFilter.FilterInfo filter = new PopupDungeonMonsterFilter.FilterInfo();
        filter.reset();
        return filter;
    }
}
