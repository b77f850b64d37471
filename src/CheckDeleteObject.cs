using UnityEngine;

/// <summary>
/// What stands against deleting an object. Each eCheckType value is also the string id of its
/// warning; none and size mark the range and are no warnings; leader asks a second confirmation.
/// </summary>
public class CheckDeleteObject
{
	public enum eCheckType
	{
		none = 0,
		dungeon = 63301,	// placed in a dungeon
		facility = 63302,	// working in a facility
		equip = 63303,		// wearing equipment
		locked = 63304,		// locked
		leader = 63305,		// the team leader
		size,
	}
}
