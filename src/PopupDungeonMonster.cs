using UnityEngine;

/// <summary>
/// The monsters of a dungeon. The grid lists the player's dungeon monsters that the saved filter
/// lets through; Filter opens the monster filter, whose OK calls UpdateList.
/// </summary>
public class PopupDungeonMonster : PopupBase
{
    private Dungeon _dungeon = null;

    private GameObject _prefab;
    private UIScrollView _scrollView;
    private UIGrid _grid;

    public void InitPopup(Dungeon dungeon)
    {
        _dungeon = dungeon;
        transform.Find("Name").GetComponent<UILabel>().text = TableManager.String(_dungeon.GetDesignDungeon()._name);

        _prefab = ResManager.GetObject("Prefab/Object/", "Prefab_MonsterCard");
        _scrollView = transform.Find("ScrollView").GetComponent<UIScrollView>();
        _grid = _scrollView.transform.Find("Grid").GetComponent<UIGrid>();

        UpdateList();
    }

    /// <summary>
    /// Rebuilds the grid, one MonsterCard per monster that the saved filter lets through. Bit 1 of
    /// each filter group is "all", so grade, attribute and condition N sit at bit N + 1. A range
    /// bound of 0 leaves that side open.
    /// </summary>
    public void UpdateList()
    {
        Util.RemoveChild(_grid.transform, true);

        PopupDungeonMonsterFilter.FilterInfo filter = Global.Instance._GameData._dungeonMonsterFilter;
        DesignMonster design = null;
        GameObject cellObj = null;
        foreach (Monster data in Global.Instance.GetInventory().getDungeonMonsterList())
        {
            design = data.getDesignData();
            if (!Util.isBit(filter._grade, design._grade + 1))
                continue;
            if (!Util.isBit(filter._attr, design._attribute + 1))
                continue;
            if (!Util.isBit(filter._cond, data._condition + 1))
                continue;
            if (filter._lvEnable && ((0 != filter._lvMin && data._level < filter._lvMin) || (0 != filter._lvMax && data._level > filter._lvMax)))
                continue;
            if (filter._enchantEnable && ((0 != filter._enchantMin && data._enchantLevel < filter._enchantMin) || (0 != filter._enchantMax && data._enchantLevel > filter._enchantMax)))
                continue;
            if (!filter._adventurers.Contains(0) && !filter._adventurers.Contains(design._adventurer))
                continue;

            cellObj = NGUITools.AddChild(_grid.gameObject, _prefab);
            cellObj.name = data._idx.ToString();
            cellObj.GetComponent<MonsterCard>().setCard(data, BaseCard.CardType.Monster_Normal, false);
        }

        _grid.Reposition();
        _scrollView.ResetPosition();
    }

    public override void Message(UIButton btn)
    {
        if (btn.gameObject.name.Equals("Close"))
        {
            PopupManager.Instance.Close(gameObject, Define.PopupAnimation.Close);
        }
        else if (btn.gameObject.name.Equals("Filter"))
        {
            PopupManager.Instance.Show<PopupDungeonMonsterFilter>(PopupManager.PopupType.DungeonMonsterFilter, Define.PopupAnimation.Open).InitPopup();
        }
    }
}
