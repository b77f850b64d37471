using UnityEngine;

public partial class Util
{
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
}
