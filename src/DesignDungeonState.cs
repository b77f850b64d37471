using UnityEngine;
using System;

/// <summary>
/// The state name of a dungeon whose occupancy (%) is at least _minPercent.
/// </summary>
[Serializable]
public class DesignDungeonState
{
    public int _index;
    public int _name;
    public int _minPercent;
}
