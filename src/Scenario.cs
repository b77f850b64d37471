using UnityEngine;

/// <summary>
/// Scenario (story) overlays. This build has no scenario views.
/// </summary>
public class Scenario
{
	public static void RemoveScenario()
	{
		Log.Normal("Scenario.RemoveScenario");
	}
}
