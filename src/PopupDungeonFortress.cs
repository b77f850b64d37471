using UnityEngine;

/// <summary>
/// A fortress dungeon: shown as PopupDungeon shows an owned dungeon, from its own view.
/// </summary>
public class PopupDungeonFortress : PopupDungeon
{
}
