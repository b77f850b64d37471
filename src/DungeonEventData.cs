using UnityEngine;
using System;

/// <summary>
/// A dungeon event as the server sends it: _type 1 attacked, 2 collapse, 3 strike; _remainTime in
/// seconds.
/// </summary>
[Serializable]
public class DungeonEventData
{
    public long _dungeonIdx;
    public int _type;
    public double _remainTime;
}
