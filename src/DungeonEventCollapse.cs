/*
 * Marks a collapse event; it uses only DungeonEvent's end-time checks.
 */
using UnityEngine;

public class DungeonEventCollapse : DungeonEvent
{
}
