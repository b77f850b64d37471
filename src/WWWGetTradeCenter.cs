/*
 * Fetches one trade center's data and returns it to the caller without storing it globally. Req
 * fills only the user id, so the caller sets the world, city and trade center fields of
 * _inputParam before calling it. Ack turns the double update time into its DateTime field and
 * leaves the item type and count lists as the strings received.
 */
using UnityEngine;
using System;

public class GetTradeCenterParamInput : WWWParamInput
{
    public int _worldId;
    public int _cityId;

    public long _tradeCenterIdx;
    public int _tradeCenterId;
}

public class GetTradeCenterParamOutput : WWWParamOutput
{
    public int _worldId;
    public int _cityId;
    public long _tradeCenterIdx;
    public int _tradeCenterId;

    public TradeCenterData _tradeCenterData = new TradeCenterData();
}

[Serializable]
public class TradeCenterData
{
    public long _idx;
    public int _id;
    public Int16 _level;
    public Int16 _remainTradeCount;
    public DateTime _remainTradeUpdateTime;
    public double _remainTradeUpdateTimeDouble;
    public string _strItemTypeList;
    public string _strItemCountList;
}

public class WWWGetTradeCenter : WWWData
{
    private string _baseURL = "content/otherworld/getTradeCenter/";

    public GetTradeCenterParamInput _inputParam = new GetTradeCenterParamInput();
    public GetTradeCenterParamOutput _outputParam = new GetTradeCenterParamOutput();

    public WWWGetTradeCenter()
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
        _outputParam = JsonUtility.FromJson<GetTradeCenterParamOutput>(response);

        if (_outputParam._result != STATE.STATE_SUCCESS)
        {
            Log.Error("response content error");
            return _outputParam;
        }
        // Uses the Util.gettimeof64bit overload that takes a double and returns a DateTime;
        // SuppressorData uses the one that goes the other way.
        _outputParam._tradeCenterData._remainTradeUpdateTime = Util.gettimeof64bit(_outputParam._tradeCenterData._remainTradeUpdateTimeDouble);

        return _outputParam;
    }
}
