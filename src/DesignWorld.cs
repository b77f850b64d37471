using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// A world; _exploreDungeonList holds the dungeons that can be found exploring it.
/// </summary>
[Serializable]
public class DesignWorld
{
    public int _index;
    public int _name;
    public List<int> _exploreDungeonList = new List<int>();
}
