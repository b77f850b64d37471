/*
 * Asks the server for the current rumor and records its open date and schedule row in the shared
 * game data. Either Req overload puts the user id and a request type on the shared input, builds
 * the web call with Ack as its result callback, and hands off to the base request. Ack reads the
 * type back from the input, so it acts on whichever Req ran last on this instance.
 */
using UnityEngine;
using System;
using Define;

public class WWWGetRumor : WWWData
{
    private string _baseURL = "content/World/getRumor/";
    public GetRumorParamInput _inputParam = new GetRumorParamInput();
    public GetRumorParamOutput _outputParam = new GetRumorParamOutput();
    public WWWGetRumor()
    {
    }

    public override void Req()
    {
        _inputParam._userId = Global.Instance._GameData._userId;
        // The parameterless form always asks with eInit, so its reply never opens the rumor popup.
        _inputParam._type = GetRumorParamInput.eType.eInit;


        _webFormat = WebConnector.getWebFormat(_baseURL, _inputParam, new WebConnector.WebResult(Ack), false);
        base.Req();
    }

    public void Req(GetRumorParamInput.eType type)
    {
        _inputParam._userId = Global.Instance._GameData._userId;
        _inputParam._type = type;


        _webFormat = WebConnector.getWebFormat(_baseURL, _inputParam, new WebConnector.WebResult(Ack), false);
        base.Req();
    }

    public WWWParamOutput Ack(string response)
    {
        _outputParam = JsonUtility.FromJson<GetRumorParamOutput>(response);

        if (_outputParam._result != STATE.STATE_SUCCESS)
        {
            Log.Error("response content error");
            return _outputParam;
        }
        DesignRumorSchedule rumorSchedule = TableManager.Instance.getRumorSchedule(_outputParam._rumorScheduleId);

        // Convert.ToDateTime parses with the current culture; a null string gives
        // DateTime.MinValue and an unparseable one throws.
        Global.Instance._GameData._curRumor._RecvDate = Convert.ToDateTime(_outputParam._strRumorOpenDate);
        Global.Instance._GameData._curRumor._rumorSchedule = rumorSchedule;

        // The popup opens only for an eOpen request whose schedule id resolved to a table row.
        if (_inputParam._type == GetRumorParamInput.eType.eOpen && Global.Instance._GameData._curRumor._rumorSchedule != null)
        {
            PopupRumor popupRumor = PopupManager.Instance.Show<PopupRumor>(PopupManager.PopupType.Rumor, Define.PopupAnimation.Open);
            popupRumor.InitPopup(Global.Instance._GameData._curRumor);
        }

        return _outputParam;
    }
}
