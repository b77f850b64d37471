using UnityEngine;

/// <summary>
/// The monsters of a dungeon. Filter opens the monster filter, whose OK calls UpdateList; the
/// FilterInfo label shows the filter in use.
/// </summary>
public class PopupDungeonMonster : PopupBase
{
    private Dungeon _dungeon = null;

    public void InitPopup(Dungeon dungeon)
    {
        _dungeon = dungeon;
        transform.Find("Name").GetComponent<UILabel>().text = TableManager.String(_dungeon.GetDesignDungeon()._name);

        UpdateList();
    }

    public void UpdateList()
    {
        PopupDungeonMonsterFilter.FilterInfo filter = Global.Instance._GameData._dungeonMonsterFilter;
        string text = string.Format("grade {0} attr {1} cond {2}", filter._grade, filter._attr, filter._cond);
        if (filter._lvEnable)
            text += string.Format(" lv {0}-{1}", filter._lvMin, filter._lvMax);
        if (filter._enchantEnable)
            text += string.Format(" enchant {0}-{1}", filter._enchantMin, filter._enchantMax);
        text += string.Format(" adventurers {0}", filter._adventurers.Count);
        transform.Find("FilterInfo").GetComponent<UILabel>().text = text;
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
