/*
 * Marks an attacked event; it uses only DungeonEvent's end-time checks.
 */
using UnityEngine;

public class DungeonEventAttacked : DungeonEvent
{
}
