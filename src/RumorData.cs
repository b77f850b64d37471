using System;

/// <summary>
/// The rumor the player last received: its schedule row (null when none runs) and the open date.
/// </summary>
public class RumorData
{
    public DateTime _RecvDate;
    public DesignRumorSchedule _rumorSchedule;
}
