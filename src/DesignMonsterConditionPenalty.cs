using UnityEngine;
using System;

/// <summary>
/// A monster condition in a dungeon: _penalty in 1/10000 of its visitors kept (10000 = all).
/// </summary>
[Serializable]
public class DesignMonsterConditionPenalty
{
    public int _index;
    public int _name;
    public int _penalty;
    public string _image;
    public string _tabImage;
    public string _card;

    // Background sprite of the monster card in this condition.
    public string getCard()
    {
        return _card;
    }
}
