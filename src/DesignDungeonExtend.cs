using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// The items needed to raise a dungeon of extend type _type to extend level _level.
/// </summary>
[Serializable]
public class DesignDungeonExtend
{
    public int _index;
    public int _type;
    public int _level;
    public Dictionary<int, int> _needItemList = new Dictionary<int, int>();
}
