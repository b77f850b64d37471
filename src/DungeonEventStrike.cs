/*
 * Marks a strike event; it uses only DungeonEvent's end-time checks.
 */
using UnityEngine;

public class DungeonEventStrike : DungeonEvent
{
}
