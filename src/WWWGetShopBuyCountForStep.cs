/*
 * Loads per-shop purchase counts with their buy times and passes the whole list to the inventory
 * for step purchases. The request carries only the user id; the reply is read into rows of shop
 * id, count and buy time in DateTime and double form.
 */
using UnityEngine;
using System.Collections.Generic;

public class GetShopBuyCountForStepParamInput : WWWParamInput
{
}

public class GetShopBuyCountForStepParamOutput : WWWParamOutput
{
    public List<GetShopBuyCountForStepData> _dataList = new List<GetShopBuyCountForStepData>();
}

[System.Serializable]
public class GetShopBuyCountForStepData
{
    public int _shopId;
    public int _count;
    public System.DateTime _buyTime;
    public double _buyTimeDouble;
}

public class WWWGetShopBuyCountForStep : WWWData
{
    private string _baseURL = "content/account/getShopBuyCountForStep/";

    public GetShopBuyCountForStepParamInput _inputParam = new GetShopBuyCountForStepParamInput();
    public GetShopBuyCountForStepParamOutput _outputParam = new GetShopBuyCountForStepParamOutput();

    public WWWGetShopBuyCountForStep()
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
        _outputParam = JsonUtility.FromJson<GetShopBuyCountForStepParamOutput>(response);

        // A failure state is logged and returned without touching the inventory.
        if (_outputParam._result != STATE.STATE_SUCCESS)
        {
            Log.Error("response content error");
            return _outputParam;
        }
        // As with the plain buy count, _buyTime is not filled from _buyTimeDouble here; the list
        // is passed exactly as parsed.
        Global.Instance.GetInventory().AddShopBuyCountForStep(_outputParam._dataList);

        return _outputParam;
    }
}
