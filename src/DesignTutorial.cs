using UnityEngine;
using System;

/// <summary>
/// Tutorial groups the scenes check.
/// </summary>
[Serializable]
public class DesignTutorial
{
	public enum Group
	{
		None = 0,
		Town,
		TownGuide,
		TownWarning,
		TownExtendAble,
	}
}
