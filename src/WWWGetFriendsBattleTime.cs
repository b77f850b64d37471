/*
 * Fetches the user's friend-battle times and, once each entry's DateTime is rebuilt, replaces
 * GameData._friendsBattleTimeList with them.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Sends no fields of its own beyond the user id that Req fills.
/// </summary>
public class GetFriendsBattleTimeParamInput : WWWParamInput
{
}

public class GetFriendsBattleTimeParamOutput : WWWParamOutput
{
    public List<FriendsBattleTimeData> _listData = new List<FriendsBattleTimeData>();
}

/// <summary>
/// Reloads the friend-battle times; the stored list is replaced.
/// </summary>
public class WWWGetFriendsBattleTime : WWWData
{
    private string _baseURL = "content/friend/getFriendsBattleTime/";

    public GetFriendsBattleTimeParamInput _inputParam = new GetFriendsBattleTimeParamInput();
    public GetFriendsBattleTimeParamOutput _outputParam = new GetFriendsBattleTimeParamOutput();

    public WWWGetFriendsBattleTime()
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
        _outputParam = JsonUtility.FromJson<GetFriendsBattleTimeParamOutput>(response);

        if (_outputParam._result != STATE.STATE_SUCCESS)
        {
            Log.Error("response content error");
            return _outputParam;
        }

        // JsonUtility leaves the DateTime at its default, so it is rebuilt from the double.
        foreach (var el in _outputParam._listData)
        {
            // Each entry is converted before the list is stored, so anything reading the stored
            // list gets the rebuilt _battleTime.
            el._battleTime = Util.gettimeof64bit(el._battleTimeDouble);
        }
        // Clear and AddRange run only on success, so a failed reply keeps the old list, while an
        // empty reply leaves the list empty.
        Global.Instance._GameData._friendsBattleTimeList.Clear();
        Global.Instance._GameData._friendsBattleTimeList.AddRange(_outputParam._listData);

        return _outputParam;
    }
}
