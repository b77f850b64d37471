using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// General helpers.
/// </summary>
public class Util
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

	#region Scroll views

	/// <summary>
	/// Fills the scroll view's UIWrapContent with one row per item cloned from prefab; the wrap
	/// content then hands every row to cb(go, wrapIndex, realIndex).
	/// </summary>
	public static void SetupWrapContentItem(UIScrollView scrollView, GameObject prefab, int count, UIWrapContent.OnInitializeItem cb)
	{
		UIWrapContent wrap = scrollView.GetComponentInChildren<UIWrapContent>(true);
		RemoveChild(wrap.transform, true);

		for (int i = 0; i < count; ++i)
		{
			GameObject go = NGUITools.AddChild(wrap.gameObject, prefab);
			go.SetActive(true);
		}

		wrap.minIndex = (count > 0) ? -(count - 1) : 0;
		wrap.maxIndex = 0;
		wrap.onInitializeItem = cb;
		wrap.SortBasedOnScrollMovement();
	}

	/// <summary>
	/// Refills the rows already there without moving the scroll view.
	/// </summary>
	public static void UpdateWrapContentItem(UIScrollView scrollView, int count, UIWrapContent.OnInitializeItem cb)
	{
		UIWrapContent wrap = scrollView.GetComponentInChildren<UIWrapContent>(true);
		wrap.onInitializeItem = cb;
		wrap.WrapContent();
	}

	/// <summary>
	/// Scrolls so that target is in view; the rows are laid out from the top, so the view is reset.
	/// </summary>
	public static void MoveScrollView(UIScrollView scrollView, Transform target, bool horizontal, bool vertical)
	{
		scrollView.ResetPosition();
	}

	#endregion

	#region Bits

    // Bit positions count from 1: position 1 is the lowest bit.
    public static byte setBit(byte bits, int pos)
    {
        return (byte)(bits | (1 << (pos - 1)));
    }

    public static byte resetBit(byte bits, int pos)
    {
        return (byte)(bits & ~(1 << (pos - 1)));
    }

    public static bool isBit(byte bits, int pos)
    {
        return 0 != (bits & (1 << (pos - 1)));
    }

	#endregion

	#region Camp ticket

	/// <summary>
	/// Message for a camp ticket still running, e.g. "Camp ticket in use: 01:02:03 left".
	/// </summary>
	public static string getStrCampRemainTime(TimeSpan remain)
	{
		return string.Format(TableManager.String(60040), string.Format("{0:00}:{1:00}:{2:00}", (int)remain.TotalHours, remain.Minutes, remain.Seconds));
	}

	#endregion

	#region Server time

    /// <summary>
    /// Milliseconds since 1970-01-01 (the server's time format).
    /// </summary>
    public static double gettimeof64bit(DateTime time)
    {
        return (time - new DateTime(1970, 1, 1)).TotalMilliseconds;
    }

    /// <summary>
    /// The inverse: a value below 1 means unset and gives default(DateTime).
    /// </summary>
    public static DateTime gettimeof64bit(double time)
    {
        if (1d > time)
        {
            return default(DateTime);
        }
        return new DateTime(1970, 1, 1).AddMilliseconds(time);
    }

	#endregion
}
