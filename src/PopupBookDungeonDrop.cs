/*
 * Lists the names of the worlds whose exploration table contains the given dungeon, one per line,
 * under the dungeon's own name.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Where a dungeon type can be found: the worlds whose exploration lists it.
/// </summary>
public class PopupBookDungeonDrop : PopupBase
{
    public void InitPopup(int dungeonId)
    {
        DesignDungeon design = TableManager.Instance.GetDungeon(dungeonId);
        transform.Find("Name").GetComponent<UILabel>().text = TableManager.String(design._name);

        List<string> names = new List<string>();
        foreach (KeyValuePair<int, DesignWorld> world in TableManager.Instance.GetExploreDungeonFromDungeonIdToWorldList(dungeonId))
            names.Add(TableManager.String(world.Value._name));
        // Each world name takes its own line; when no world lists the dungeon, the joined label is
        // empty.
        transform.Find("WorldList").GetComponent<UILabel>().text = string.Join("\n", names.ToArray());
    }

    public override void Message(UIButton btn)
    {
        if (btn.gameObject.name.Equals("Close"))
        {
            // Close is wired here by PopupManager.Show, and this call removes the popup from the
            // open list and destroys it.
            PopupManager.Instance.Close(gameObject, Define.PopupAnimation.Close);
        }
    }
}
