using UnityEngine;

/// <summary>
/// Looks up another user by name. The reply carries that user's ID in _OtherUserId.
/// </summary>
public class GetUserParamInput : WWWParamInput
{
    public string _userName;
}

public class GetUserParamOutput : WWWParamOutput
{
    public int _OtherUserId;
}
