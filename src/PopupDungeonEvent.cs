/*
 * Shows a dungeon's name and the time left on the event the inventory holds for that dungeon's
 * index. When no event is held, the time is left empty.
 */
using UnityEngine;

/// <summary>
/// An event running on a dungeon (Attacked, Collapse, Strike): its name and the time left.
/// </summary>
public class PopupDungeonEvent : PopupBase
{
    private Dungeon _dungeon = null;

    public void InitPopup(Dungeon dungeon)
    {
        _dungeon = dungeon;
        transform.Find("Name").GetComponent<UILabel>().text = TableManager.String(_dungeon.GetDesignDungeon()._name);

        DungeonEvent evt = null;
        Global.Instance.GetInventory()._dicDungeonEvent.TryGetValue(_dungeon._idx, out evt);
        UILabel timeLabel = transform.Find("TimeLabel").GetComponent<UILabel>();
        // TotalHours is cast to int so that spans longer than a day keep counting hours: 26 hours
        // and 5 minutes shows as 26:05.
        timeLabel.text = (null != evt) ? string.Format("{0:00}:{1:00}", (int)evt.getSpanTime().TotalHours, evt.getSpanTime().Minutes) : string.Empty;
    }

    public override void Message(UIButton btn)
    {
        if (btn.gameObject.name.Equals("Close"))
        {
            PopupManager.Instance.Close(gameObject, Define.PopupAnimation.Close);
        }
    }
}
