using UnityEngine;

/// <summary>
/// Tutorial overlays. This build has no tutorial views, so no tutorial is ever shown.
/// </summary>
public class Tutorial
{
	private static DesignTutorial.Group _curGroup = DesignTutorial.Group.None;

	/// <summary>
	/// Removes the tutorial on screen.
	/// </summary>
	public static void RemoveTutorial()
	{
		_curGroup = DesignTutorial.Group.None;
	}

	/// <summary>
	/// Starts the tutorial of the group.
	/// </summary>
	public static void SendTutorial(DesignTutorial.Group group)
	{
		Log.Normal("Tutorial.SendTutorial " + group.ToString());
	}

	/// <summary>
	/// true = the tutorial of the group is shown.
	/// </summary>
	public static bool CheckTutorial(DesignTutorial.Group group)
	{
		return _curGroup == group && group != DesignTutorial.Group.None;
	}
}
