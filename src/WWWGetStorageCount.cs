/*
 * Refreshes only the per-type storage totals and last indexes, without loading any storage items.
 * Req sends just the user id; on success Ack passes the three counts and three last indexes
 * straight to the inventory's setStorageCount, the same call WWWGetStorage makes after loading a
 * page.
 */
using UnityEngine;

public class GetStorageCountParamInput : WWWParamInput
{
}

public class GetStorageCountParamOutput : WWWParamOutput
{
    public int _normalStorageCount;
    public int _auctionStorageCount;
    public int _masterStorageCount;

    public int _normalStorageLastIdx;
    public int _auctionStorageLastIdx;
    public int _masterStorageLastIdx;
}


public class WWWGetStorageCount : WWWData
{
    private string _baseURL = "content/Storage/getStorageCount/";

    public GetStorageCountParamInput _inputParam = new GetStorageCountParamInput();
    public GetStorageCountParamOutput _outputParam = new GetStorageCountParamOutput();

    public WWWGetStorageCount()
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
        _outputParam = JsonUtility.FromJson<GetStorageCountParamOutput>(response);

        // This interval state has its own code, is logged at normal level rather than as an error,
        // and leaves the stored counts as they were.
        if (_outputParam._result == STATE.STATE_TIME_INTERVAL_ABNORMAL_STORAGE_COUNT)
        {
            Log.Normal("response content error - STATE_TIME_INTERVAL_ABNORMAL");
            return _outputParam;
        }

        if (_outputParam._result != STATE.STATE_SUCCESS)
        {
            Log.Error("response content error");
            return _outputParam;
        }

        Global.Instance.GetInventory().setStorageCount(
            _outputParam._normalStorageCount, _outputParam._auctionStorageCount, _outputParam._masterStorageCount,
            _outputParam._normalStorageLastIdx, _outputParam._auctionStorageLastIdx, _outputParam._masterStorageLastIdx);

        return _outputParam;
    }
}
