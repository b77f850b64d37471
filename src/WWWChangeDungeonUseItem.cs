/*
 * Sends the dungeon's index, its current type id and the target type id with the user id. On a
 * successful reply it writes the returned item totals and dungeon into the inventory, then tells
 * any open remodel and dungeon-manage popups. A failed result is only logged and returned, leaving
 * inventory and screens unchanged.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChangeDungeonUseItemParamInput : WWWParamInput
{
    public long _dungeonIdx;
    public int _dungeonId;
    public int _changeDungeonId;
}

public class ChangeDungeonUseItemParamOutput : WWWParamOutput
{
    public Dungeon _dungeon = new Dungeon();
    public List<Item> _itemList = new List<Item>();
}

/// <summary>
/// Remodels an owned dungeon into another type, paying the target's remodel ticket item instead.
/// The reply holds the remodelled dungeon and the items after payment; the remodel popup and
/// the dungeon list are then refreshed.
/// </summary>
public class WWWChangeDungeonUseItem : WWWData
{
    private string _baseURL = "content/dungeon/changeDungeonUseItem/";

    public ChangeDungeonUseItemParamInput _inputParam = new ChangeDungeonUseItemParamInput();
    public ChangeDungeonUseItemParamOutput _outputParam = new ChangeDungeonUseItemParamOutput();

    public override void Req()
    {
        _inputParam._userId = Global.Instance._GameData._userId;
        _webFormat = WebConnector.getWebFormat(_baseURL, _inputParam, new WebConnector.WebResult(Ack));

        base.Req();
    }

    public WWWParamOutput Ack(string response)
    {
        _outputParam = JsonUtility.FromJson<ChangeDungeonUseItemParamOutput>(response);
        if (_outputParam._result != STATE.STATE_SUCCESS)
        {
            Log.Error("response content error");
            return _outputParam;
        }

        // The inventory is updated before the popups are refreshed, so anything they read from it
        // already holds the reply's values.
        Global.Instance._GameData._inventory.changeItemListData(_outputParam._itemList);
        Global.Instance.GetInventory().setDungeonData(_outputParam._dungeon);

        PopupDungeonRemodel popup = PopupManager.Instance.GetPopupScript<PopupDungeonRemodel>(PopupManager.PopupType.DungeonRemodel);
        // Each popup is refreshed only when GetPopupScript returns it, so a popup that is not open
        // is skipped.
        if (null != popup)
            popup.RemodelSuccess();

        PopupDungeonManage manage = PopupManager.Instance.GetPopupScript<PopupDungeonManage>(PopupManager.PopupType.DungeonManage);
        if (null != manage)
            manage.InitDungeonList();

        return _outputParam;
    }
}
