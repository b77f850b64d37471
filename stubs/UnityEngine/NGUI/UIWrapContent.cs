// Stand-in for NGUI's UIWrapContent (NGUI not included): no scrolling; it lays out its children and
// calls onInitializeItem for each, in order.
using System.Collections.Generic;
using UnityEngine;

public class UIWrapContent : MonoBehaviour
{
	public delegate void OnInitializeItem(GameObject go, int wrapIndex, int realIndex);

	public int itemSize = 100;
	public int minIndex;
	public int maxIndex;
	public bool hideInactive;
	public OnInitializeItem onInitializeItem;

	protected List<Transform> mChildren = new List<Transform>();

	protected virtual void Start()
	{
		SortBasedOnScrollMovement();
	}

	public void SortBasedOnScrollMovement()
	{
		mChildren.Clear();
		foreach (Transform t in transform)
		{
			if (!hideInactive || t.gameObject.activeInHierarchy)
				mChildren.Add(t);
		}
		ResetChildPositions();
	}

	protected virtual void ResetChildPositions()
	{
		for (int i = 0; i < mChildren.Count; i++)
		{
			Transform t = mChildren[i];
			t.localPosition = new Vector3(i * itemSize, 0f, 0f);
			UpdateItem(t, i);
		}
	}

	// Every child is handed to onInitializeItem again, with its real index.
	public virtual void WrapContent()
	{
		if (mChildren.Count == 0)
			SortBasedOnScrollMovement();
		else
		{
			for (int i = 0; i < mChildren.Count; i++)
			{
				if (mChildren[i] != null)
					UpdateItem(mChildren[i], i);
			}
		}
	}

	protected virtual void UpdateItem(Transform item, int index)
	{
		if (onInitializeItem == null)
			return;
		int realIndex = index;
		// a range given with the other sign (e.g. minIndex = -(n - 1), maxIndex = 0) is met as well
		if (minIndex != maxIndex && (realIndex < minIndex || realIndex > maxIndex) && -realIndex >= minIndex && -realIndex <= maxIndex)
			realIndex = -realIndex;
		onInitializeItem(item.gameObject, index, realIndex);
	}
}
