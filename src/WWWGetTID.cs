/*
 * Fetches the user's TID list; Ack only parses the reply and stores nothing globally. CTID pairs a
 * TID string with its index; the caller reads _outputParam._list after the request finishes and
 * must check _result first.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class GetTIDParamInput : WWWParamInput
{
}

public class GetTIDParamOutput : WWWParamOutput
{
    public List<CTID> _list = new List<CTID>();
}

[Serializable]
public class CTID
{
    public string _TID;
    public long _TIDidx;
}


public class WWWGetTID : WWWData
{
    private string _baseURL = "content/item/GetTID/";

    public GetTIDParamInput _inputParam = new GetTIDParamInput();
    public GetTIDParamOutput _outputParam = new GetTIDParamOutput();

    public WWWGetTID()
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
        _outputParam = JsonUtility.FromJson<GetTIDParamOutput>(response);

        // Success and failure return the same object; the only difference is the error log.
        if (_outputParam._result != STATE.STATE_SUCCESS)
        {
            Log.Error("response content error");
            return _outputParam;
        }

        return _outputParam;
    }
}
