/*
 * Shows one owned dungeon, looked up by its inventory index: its name, grade name, current extend
 * over the grade's maximum, and four stats. Close can hand back to the dungeon list, and Remodel
 * opens the remodel popup for the same index on top of this one.
 */
using UnityEngine;

/// <summary>
/// One owned dungeon: name, grade, extend and stats. Remodel opens the remodel popup; closing it
/// returns to the dungeon list when it was opened from there.
/// </summary>
public class PopupDungeon : PopupBase
{
    public enum Tab
    {
        State,
        Monster,
        Character
    }

    public bool _isOpenDungeonList = false;
    private long _dungeonIdx = 0;
    private Tab _tab = Tab.State;

    public void InitPopup(long dungeonIdx, bool isOpenDungeonList, Tab tab)
    {
        _dungeonIdx = dungeonIdx;
        _isOpenDungeonList = isOpenDungeonList;
        _tab = tab;

        Dungeon dungeon = Global.Instance.GetInventory().GetDungeon(_dungeonIdx);
        DesignDungeon design = dungeon.GetDesignDungeon();
        DesignDungeonGrade grade = design.GetDesignDungeonGrade();

        transform.Find("Name").GetComponent<UILabel>().text = TableManager.String(design._name);
        transform.Find("Grade").GetComponent<UILabel>().text = TableManager.String(grade._name);
        // Reads as current over maximum, for example 2/5 when extend is 2 and the grade allows 5.
        transform.Find("Extend").GetComponent<UILabel>().text = string.Format("{0}/{1}", dungeon._extend, grade._maxExtend);
        transform.Find("Stat").GetComponent<UILabel>().text = string.Format("{0} / {1} / {2} / {3}", dungeon.GetSize(), dungeon.GetStyle(), dungeon.GetResource(), dungeon.GetRelic());
    }

    public override void Message(UIButton btn)
    {
        if (btn.gameObject.name.Equals("Close"))
        {
            PopupManager.Instance.Close(gameObject, Define.PopupAnimation.Close);
            // The caller sets this through InitPopup, and the manage list is reopened only when it
            // is true, after this popup is already gone.
            if (_isOpenDungeonList)
            {
                PopupManager.Instance.Show<PopupDungeonManage>(PopupManager.PopupType.DungeonManage, Define.PopupAnimation.Open).InitPopup();
            }
        }
        else if (btn.gameObject.name.Equals("Remodel"))
        {
            // No Close comes before this Show, so this popup stays open beneath the remodel popup.
            PopupManager.Instance.Show<PopupDungeonRemodel>(PopupManager.PopupType.DungeonRemodel, Define.PopupAnimation.Open).InitPopup(_dungeonIdx);
        }
    }
}
