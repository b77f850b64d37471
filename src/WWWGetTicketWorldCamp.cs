/*
 * Asks for the end time of the camp ticket, turns it into remaining seconds in the inventory, and
 * then refreshes the open views that show it. The reply gives the end as milliseconds since 1970;
 * Ack builds the DateTime from it, clamps the remaining time at zero, updates the world scene's
 * top info, and reloads the shop, special shop and quick shop lists if those popups exist.
 */
using UnityEngine;
using System;


public class GetTicketWorldCampParamInput : WWWParamInput
{
    public GetTicketWorldCampParamInput()
    {
    }
}

public class GetTicketWorldCampParamOutput : WWWParamOutput
{
    public DateTime _endTime;
    public double _endTimeDouble;
}


public class WWWGetTicketWorldCamp : WWWData
{
    private string _baseURL = "content/camp/getTicketCamp/";

    public GetTicketWorldCampParamInput _inputParam = new GetTicketWorldCampParamInput();
    public GetTicketWorldCampParamOutput _outputParam = new GetTicketWorldCampParamOutput();

    public WWWGetTicketWorldCamp()
    {
    }

    public override void Req()
    {
        _inputParam._userId = Global.Instance._GameData._userId;

        _webFormat = WebConnector.getWebFormat(_baseURL, _inputParam, new WebConnector.WebResult(Ack), false); //some one can Req, No Lock
        base.Req();
    }

    public WWWParamOutput Ack(string response)
    {
        _outputParam = JsonUtility.FromJson<GetTicketWorldCampParamOutput>(response);

        if (_outputParam._result != STATE.STATE_SUCCESS)
        {
            Log.Error("response content error");
            return _outputParam;
        }

        // An exact 0 sets the remaining time straight to 0 without building a DateTime.
        if (_outputParam._endTimeDouble.Equals(0.0))
        {
            Global.Instance.GetInventory()._campTicketRemainSec = 0;
        }
        else
        {
            // Values below 1 fall back to default(DateTime), which lies long before now and so
            // also ends at 0 seconds.
            _outputParam._endTime = 1 > _outputParam._endTimeDouble
                ? default(DateTime)
                : new DateTime(1970, 1, 1).AddMilliseconds(_outputParam._endTimeDouble);
            // Compared with UTC plus nine hours, the same clock the storage requests use. Example:
            // an end 90 s past that moment gives 90; an end already passed gives 0.
            var span = _outputParam._endTime - DateTime.UtcNow.AddHours(9);
            Global.Instance.GetInventory()._campTicketRemainSec =
                (span.TotalSeconds) <= 0 ? 0 : span.TotalSeconds;
        }
        {
            // The top info is refreshed only when the current scene is a WorldScene; the bare
            // blocks just scope each lookup's local.
            var scene = SceneDirector.GetCurScene() as WorldScene;
            if (scene != null)
            {
                scene.UpdateTopInfo();
            }
        }
        {
            PopupShop shop = PopupManager.Instance.GetPopupScript<PopupShop>(PopupManager.PopupType.Shop);

            if (null != shop)
            {
                shop.UpdateList();
            }
        }
        {

            PopupShopSpecial specialshop = PopupManager.Instance.GetPopupScript<PopupShopSpecial>(PopupManager.PopupType.ShopSpecial);

            if (null != specialshop)
            {
                specialshop.UpdateList();
            }
        }
        {
            PopupQuickShopList shop = PopupManager.Instance.GetPopupScript<PopupQuickShopList>(PopupManager.PopupType.QuickShopList);

            if (null != shop)
            {
                shop.UpdateList();
            }
        }

        return _outputParam;
    }
}
