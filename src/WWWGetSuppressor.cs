/*
 * Loads the user's suppressor records and stores each one in the inventory. SuppressorData is the
 * JSON row; its _lastUpdateTime property keeps the DateTime and its double form in step whenever
 * it is written through the property.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class GetSuppressorParamInput : WWWParamInput
{
}

public class GetSuppressorParamOutput : WWWParamOutput
{
    public List<SuppressorData> _suppressorDataList = new List<SuppressorData>();
}

[Serializable]
public class SuppressorData
{
    /// <summary>
    /// Names the values the Int16 _state field holds; _state itself stays a raw number, so a cast
    /// is needed to compare it with these.
    /// </summary>
    public enum SuppressorState : Int16
    {
        STOP = 0,
        LEVEL_UP = 1,
        RUNNING = 2,
    }

    public long _idx;
    public int _suppressorId;
    public long _worldIdx;
    public Int32 _worldId;
    public long _characterIdx;
    public int _stabilityPoint;
    public int _stabilityPointLimit;
    public int _stabilityLevel;
    public int _setMaterial;
    public Int16 _state;
    /// <summary>
    /// Public and writable directly, as by anything that fills fields; writing here skips the
    /// double update the property setter performs.
    /// </summary>
    public System.DateTime lastUpdateTime = new DateTime();
    public double _lastUpdateTimeDouble;
    public bool _isBoost;
    public System.DateTime _lastUpdateTime
    {
        get
        {
            return lastUpdateTime;
        }
        set
        {
            lastUpdateTime = value;
            // Every write through the property recomputes the double with Util.gettimeof64bit, so
            // the two stay in step when set this way.
            _lastUpdateTimeDouble = Util.gettimeof64bit(lastUpdateTime);
        }
    }
}

public class WWWGetSuppressor : WWWData
{
    private string _baseURL = "content/suppressor/getSuppressor/";

    public GetSuppressorParamInput _inputParam = new GetSuppressorParamInput();
    public GetSuppressorParamOutput _outputParam = new GetSuppressorParamOutput();

    public WWWGetSuppressor()
    {
    }

    public override void Req()
    {
        _inputParam._userId = Global.Instance._GameData._userId;
        _webFormat = WebConnector.getWebFormat(_baseURL, _inputParam, new WebConnector.WebResult(Ack), false);
        base.Req();
    }

    public WWWParamOutput Ack(string response)
    {
        _outputParam = JsonUtility.FromJson<GetSuppressorParamOutput>(response);

        if (_outputParam._result != STATE.STATE_SUCCESS)
        {
            Log.Error("response content error");
            return _outputParam;
        }

        // Records are handed over one at a time in list order; an empty list changes nothing.
        for (int i = 0; i < _outputParam._suppressorDataList.Count; i++)
        {
            Global.Instance.GetInventory().SetSuppressorData(_outputParam._suppressorDataList[i]);
        }

        return _outputParam;
    }
}
