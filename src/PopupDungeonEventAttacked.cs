using UnityEngine;

/// <summary>
/// The Attacked event running on a dungeon: its name and the time left.
/// </summary>
public class PopupDungeonEventAttacked : PopupDungeonEvent
{
}
