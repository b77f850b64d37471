/*
 * Looks up another user by name and returns the server's id for that user. Req sets only the
 * caller's own id, so _inputParam._userName is filled before calling it; a failure state is logged
 * and returned like success, so _result is checked before _OtherUserId is used.
 */
using UnityEngine;

public class GetUserParamInput : WWWParamInput
{
    public string _userName;
}

public class GetUserParamOutput : WWWParamOutput
{
    public int _OtherUserId;
}

/// <summary>
/// Sends _userName; nothing is stored, the caller reads _outputParam._OtherUserId.
/// </summary>
public class WWWGetUser : WWWData
{
    private string _baseURL = "content/account/getUser/";

    public GetUserParamInput _inputParam = new GetUserParamInput();
    public GetUserParamOutput _outputParam = new GetUserParamOutput();

    public WWWGetUser()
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
        _outputParam = JsonUtility.FromJson<GetUserParamOutput>(response);

        // Both paths return the same object; on failure _OtherUserId holds whatever the reply
        // parsed into it, or 0 if the key was absent.
        if (_outputParam._result != STATE.STATE_SUCCESS)
        {
            Log.Error("response content error");
            return _outputParam;
        }

        return _outputParam;
    }
}
