/*
 * Loads the town facility list for the user and hands it to the inventory in one call. Each row
 * describes one facility slot with its id, level, direction, type, period, profit and a time in
 * both DateTime and double form; Ack neither converts nor filters the rows.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class GetTownParamInput : WWWParamInput
{
}

public class GetTownParamOutput : WWWParamOutput
{
    public List<GetTownPramOutPutData> _listData = new List<GetTownPramOutPutData>();
}

[Serializable]
public class GetTownPramOutPutData
{
    public long _idx;

    public Int16 _slot;
    public Int32 _facilityId;
    public Int16 _level;
    public byte _direction;
    public Int16 _type;
    public long _period;
    public long _profit;
    public bool _isEnable;

    public System.DateTime _time;
    public double _timeDouble;

    public long _value;

    public int _facilityThema;

    public bool _isUpdate;

    public long _afterPeriod;
    public long _addProfit;
    public bool _afterIsEnable;

}

public class WWWGetTown : WWWData
{
    private string _baseURL = "content/world/getTown/";

    public GetTownParamInput _inputParam = new GetTownParamInput();
    public GetTownParamOutput _outputParam = new GetTownParamOutput();

    public WWWGetTown()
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
        _outputParam = JsonUtility.FromJson<GetTownParamOutput>(response);

        if (_outputParam._result != STATE.STATE_SUCCESS)
        {
            Log.Error("response content error");
            return _outputParam;
        }

        // Goes through _GameData._inventory directly rather than GetInventory(); on a failure
        // state this line is skipped and the previous town list stays.
        Global.Instance._GameData._inventory.setTownListData(_outputParam._listData);

        return _outputParam;
    }
}
