using UnityEngine;
using System;

/// <summary>
/// An event running on one dungeon until _endTime. The subclass tells which event it is.
/// </summary>
public class DungeonEvent
{
    public long _dungeonIdx;
    public DateTime _endTime;

    public bool isEventTime()
    {
        return DateTime.Now < _endTime;
    }

    // Time left until the event ends.
    public TimeSpan getSpanTime()
    {
        return _endTime - DateTime.Now;
    }
}
