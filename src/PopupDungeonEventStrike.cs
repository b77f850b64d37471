using UnityEngine;

/// <summary>
/// The Strike event running on a dungeon: its name and the time left.
/// </summary>
public class PopupDungeonEventStrike : PopupDungeonEvent
{
}
