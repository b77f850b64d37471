/*
 * Shows one line per extend level, from 0 through the grade's maximum; each line gives size,
 * style, resource and relic as the base value plus the level times its growth.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// How a dungeon type grows: size/style/resource/relic at each extend level up to the grade's
/// maximum.
/// </summary>
public class PopupBookDungeonLevelUp : PopupBase
{
    public void InitPopup(int dungeonId)
    {
        DesignDungeon design = TableManager.Instance.GetDungeon(dungeonId);
        DesignDungeonGrade grade = design.GetDesignDungeonGrade();
        transform.Find("Name").GetComponent<UILabel>().text = TableManager.String(design._name);

        List<string> lines = new List<string>();
        // The bound is inclusive, so a grade with maximum 5 yields six lines, Lv0 to Lv5.
        for (int extend = 0; extend <= grade._maxExtend; extend++)
        {
            // Each stat grows linearly: with size 10 and growth 2, Lv3 shows 10 + 3 * 2 = 16.
            lines.Add(string.Format("Lv{0} : {1} / {2} / {3} / {4}", extend,
                design._size + extend * design._growSize, design._style + extend * design._growStyle,
                design._resource + extend * design._growResource, design._relic + extend * design._growRelic));
        }
        transform.Find("LevelList").GetComponent<UILabel>().text = string.Join("\n", lines.ToArray());
    }

    public override void Message(UIButton btn)
    {
        if (btn.gameObject.name.Equals("Close"))
        {
            PopupManager.Instance.Close(gameObject, Define.PopupAnimation.Close);
        }
    }
}
