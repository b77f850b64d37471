using System;

/// <summary>
/// When the player last battled a friend. JsonUtility does not fill the DateTime.
/// </summary>
[Serializable]
public class FriendsBattleTimeData
{
    public System.DateTime _battleTime;
    public double _battleTimeDouble;
}
