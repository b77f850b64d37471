/*
 * Loads the ids of tutorials the user has reached and adds each to the inventory. Req sends only
 * the user id; on success Ack walks _tutorialData in order and calls AddTutorial per id, so an
 * empty list changes nothing.
 */
using UnityEngine;
using System.Collections.Generic;

public class GetTutorialParamInput : WWWParamInput
{
}

public class GetTutorialParamOutput : WWWParamOutput
{
    public List<int> _tutorialData = new List<int>();
}

public class WWWGetTutorial : WWWData
{
    private string _baseURL = "content/account/getTutorial/";

    public GetTutorialParamInput _inputParam = new GetTutorialParamInput();
    public GetTutorialParamOutput _outputParam = new GetTutorialParamOutput();

    public WWWGetTutorial()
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
        _outputParam = JsonUtility.FromJson<GetTutorialParamOutput>(response);

        // On failure the output is returned and no tutorial is added.
        if (_outputParam._result != STATE.STATE_SUCCESS)
        {
            Log.Error("response content error");
            return _outputParam;
        }

        foreach (var el in _outputParam._tutorialData)
        {
            Global.Instance.GetInventory().AddTutorial(el);
        }

        return _outputParam;
    }
}
