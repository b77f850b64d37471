/*
 * Both methods walk _needRemodelingItemList in the dictionary's own order. init fills the numbered
 * slots for the chosen dungeon and hides the spare ones. check then compares each cost with the
 * inventory, so it returns Success until init has set _design.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The items a remodel into the target dungeon costs (_needRemodelingItemList). Each cost shows in
/// Item1, Item2 ... as the item's icon and "owned/needed", red when short.
/// </summary>
public class CheckConsumeDungeonRemodel : CheckConsume
{
    private DesignDungeon _design = null;

    public void init(DesignDungeon design, PopupDungeonRemodel owner)
    {
        _design = design;

        // n counts up before the null check. With 3 costs and slots Item1 and Item2, the loop
        // breaks at n 3, so the hiding loop starts at Item4. With 1 cost and 3 slots, n is 1 and
        // Item2 and Item3 get hidden.
        int n = 0;
        foreach (KeyValuePair<int, int> need in _design._needRemodelingItemList)
        {
            Transform slot = transform.Find("Item" + (n + 1));
            n++;
            if (null == slot)
                break;

            slot.gameObject.SetActive(true);

            DesignItem designItem = TableManager.Instance.GetDesignItem(need.Key);
            UISprite icon = slot.Find("Icon").GetComponent<UISprite>();
            if (null != designItem)
                ResManager.SetAtlasRound(ref icon, ref designItem);

            long count = Global.Instance.GetInventory().GetItemCount(need.Key);
            UILabel label = slot.Find("Label").GetComponent<UILabel>();
            label.text = string.Format("{0}/{1}", count, need.Value);
            // A held count below the need turns the label red: 2/5 is red, 5/5 white.
            label.color = (count < need.Value) ? Color.red : Color.white;
        }

        for (; null != transform.Find("Item" + (n + 1)); n++)
        {
            transform.Find("Item" + (n + 1)).gameObject.SetActive(false);
        }
    }

    public override eResult check()
    {
        if (null == _design)
            return eResult.Success;

        foreach (KeyValuePair<int, int> need in _design._needRemodelingItemList)
        {
            // The first item short of its need ends the check; the rest are not looked at.
            if (need.Value > Global.Instance.GetInventory().GetItemCount(need.Key))
                return eResult.NotEnoughItem;
        }
        return eResult.Success;
    }
}
