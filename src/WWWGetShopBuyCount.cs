/*
 * Loads the user's per-shop purchase counts and hands the whole list to the inventory in one call.
 * GetShopBuyCountData is the JSON row for one shop entry, carrying both a DateTime and a double
 * form of its limit time.
 */
using UnityEngine;
using System.Collections.Generic;

public class GetShopBuyCountParamInput : WWWParamInput
{
}

public class GetShopBuyCountParamOutput : WWWParamOutput
{
    public List<GetShopBuyCountData> _dataList = new List<GetShopBuyCountData>();
}

[System.Serializable]
public class GetShopBuyCountData
{
    public long _idx;
    public int _userId;
    public int _shopId;
    public int _count;
    public System.DateTime _limitTime;
    public double _limitTimeDouble;
}

public class WWWGetShopBuyCount : WWWData
{
    private string _baseURL = "content/account/getShopBuyCount/";

    public GetShopBuyCountParamInput _inputParam = new GetShopBuyCountParamInput();
    public GetShopBuyCountParamOutput _outputParam = new GetShopBuyCountParamOutput();

    public WWWGetShopBuyCount()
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
        _outputParam = JsonUtility.FromJson<GetShopBuyCountParamOutput>(response);

        if (_outputParam._result != STATE.STATE_SUCCESS)
        {
            Log.Error("response content error");
            return _outputParam;
        }
        // The list goes over exactly as parsed; Ack does not convert _limitTimeDouble into
        // _limitTime, so any use of the DateTime depends on AddShopBuyCount.
        Global.Instance.GetInventory().AddShopBuyCount(_outputParam._dataList);

        return _outputParam;
    }
}
