/*
 * Requests the essences listed by index in _inputParam._idxList and, on success, hands each
 * returned essence to the inventory's SetEssence one at a time.
 */
using UnityEngine;
using System.Collections.Generic;

public class GetEssenceParamInput : WWWParamInput
{
    /// <summary>
    /// The caller fills the index list before calling Req, which sets only the user id.
    /// </summary>
    public List<long> _idxList = new List<long>();
    public bool _openPopup;
}

public class GetEssenceParamOutput : WWWParamOutput
{
    public List<EssenceData> _listData = new List<EssenceData>();
}

/// <summary>
/// Loads the essences whose indexes are sent and keeps them in the inventory.
/// </summary>
public class WWWGetEssence : WWWData
{
    private string _baseURL = "content/world/getEssence/";

    public GetEssenceParamInput _inputParam = new GetEssenceParamInput();
    public GetEssenceParamOutput _outputParam = new GetEssenceParamOutput();

    public WWWGetEssence()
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
        _outputParam = JsonUtility.FromJson<GetEssenceParamOutput>(response);

        if (_outputParam._result != STATE.STATE_SUCCESS)
        {
            Log.Error("response content error");
            return _outputParam;
        }

        // Entries are stored in reply order; an empty list changes nothing, and a failed reply
        // stores none.
        foreach (var el in _outputParam._listData)
        {
            Global.Instance.GetInventory().SetEssence(el);
        }

        return _outputParam;
    }
}
