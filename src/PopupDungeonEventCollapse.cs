using UnityEngine;

/// <summary>
/// The Collapse event running on a dungeon: its name and the time left.
/// </summary>
public class PopupDungeonEventCollapse : PopupDungeonEvent
{
}
