using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// General helpers. Group-specific helpers are in Util.<Group>.cs.
/// </summary>
public partial class Util
{
	/// <summary>
	/// Destroys every child of parent. `immediate` destroys them at once (as the stand-in always does).
	/// </summary>
	public static void RemoveChild(Transform parent, bool immediate = false)
	{
		if (parent == null)
			return;

		List<GameObject> children = new List<GameObject>();
		foreach (Transform child in parent)
		{
			children.Add(child.gameObject);
		}

		foreach (GameObject child in children)
		{
			if (immediate)
				GameObject.DestroyImmediate(child);
			else
				GameObject.Destroy(child);
		}
	}

	/// <summary>
	/// Sets every direct child of parent active or inactive.
	/// </summary>
	public static void ActiveChild(Transform parent, bool active)
	{
		if (parent == null)
			return;

		foreach (Transform child in parent)
		{
			child.gameObject.SetActive(active);
		}
	}
}
