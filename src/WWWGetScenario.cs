/*
 * Fetches the scenario ids unlocked for the user and adds each one to the inventory. Req only sets
 * the user id before sending; Ack parses the reply and, on success, walks _scenarioList in order.
 */
using UnityEngine;
using System.Collections.Generic;

public class GetScenarioParamInput : WWWParamInput
{
    public int _scenarioID;
}

public class GetScenarioParamOutput : WWWParamOutput
{
    public List<int> _scenarioList = new List<int>();
}

public class WWWGetScenario : WWWData
{
    private string _baseURL = "content/scenario/getScenario/";

    public GetScenarioParamInput _inputParam = new GetScenarioParamInput();
    public GetScenarioParamOutput _outputParam = new GetScenarioParamOutput();

    public WWWGetScenario()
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
        _outputParam = JsonUtility.FromJson<GetScenarioParamOutput>(response);

        // On a failure state the parsed output is returned as is and the inventory is left
        // untouched.
        if (_outputParam._result != STATE.STATE_SUCCESS)
        {
            Log.Error("response content error");
            return _outputParam;
        }

        // An empty list adds nothing; whether a repeated id is accepted twice is up to
        // AddScenario.
        foreach (var el in _outputParam._scenarioList)
        {
            Global.Instance.GetInventory().AddScenario(el);
        }

        return _outputParam;
    }
}
