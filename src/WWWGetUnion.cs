/*
 * Loads union data into UnionManager and reports the count of established unions as progress. Req
 * may zero the requested union id depending on UnionManager's _callGetUnion flag; Ack stores the
 * list, runs UpdateState only when that flag was false, and always sends the progress count.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class GetUnionParamInput : WWWParamInput
{
    public int _unionId;
}

public class GetUnionParamOutput : WWWParamOutput
{
    public List<UnionDataParam> _listData = new List<UnionDataParam>();
}

[System.Serializable]
public class UnionDataParam
{
    public int _unionId;
    public long _curValue;
    public long _lastValue;
    public bool _isEstablished;
    public short _level;
    public short _functionType;
}

public class WWWGetUnion : WWWData
{
    private string _baseURL = "content/union/getUnion/";

    public GetUnionParamInput _inputParam = new GetUnionParamInput();
    public GetUnionParamOutput _outputParam = new GetUnionParamOutput();

    public WWWGetUnion()
    {
    }

    public override void Req()
    {
        _inputParam._userId = Global.Instance._GameData._userId;

        _webFormat = WebConnector.getWebFormat(_baseURL, _inputParam, new WebConnector.WebResult(Ack), false);
        // With the flag false the union id is set to 0; with it true the id stays as the caller
        // left it.
        if (UnionManager.Instance._callGetUnion == false)
        {
            _inputParam._unionId = 0;
        }
        base.Req();
    }

    public WWWParamOutput Ack(string response)
    {
        _outputParam = JsonUtility.FromJson<GetUnionParamOutput>(response);

        if (_outputParam._result != STATE.STATE_SUCCESS)
        {
            Log.Error("response content error");
            return _outputParam;
        }

        // Read before setUnionListData, so the choice below uses the flag as it was when the reply
        // arrived.
        bool callGetUnion = UnionManager.Instance._callGetUnion;
        UnionManager.Instance.setUnionListData(_outputParam._listData);

        if (callGetUnion == false)
        {
            UnionManager.Instance.UpdateState();
        }
        // Sent on every successful reply, with the size of the established list after the new data
        // is stored.
        UnionManager.Instance.SendFixProgressCount(DesignUnion.Condition.Establish_UnionCount, 0,
            UnionManager.Instance.GetEstablishedUnionList().Count);
        return _outputParam;
    }
}
