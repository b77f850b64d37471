// Stand-in for NGUI's UIGrid (NGUI not included): Reposition puts the active children in cells.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : UIWidgetContainer
{
	public float cellWidth = 200f;
	public bool hideInactive = true;

	protected bool mReposition;

	protected virtual void Start()
	{
		Reposition();
		enabled = false;
	}

	protected virtual void Update()
	{
		if (mReposition)
			Reposition();
		enabled = false;
	}

	public List<Transform> GetChildList()
	{
		List<Transform> list = new List<Transform>();
		foreach (Transform t in transform)
		{
			if (!hideInactive || t.gameObject.activeSelf)
				list.Add(t);
		}
		return list;
	}

	/// <summary>
	/// This lays the children out in a single row only; NGUI's grid also has rows, arrangements and
	/// sorting.
	/// </summary>
	public virtual void Reposition()
	{
		mReposition = false;
		int x = 0;
		foreach (Transform t in GetChildList())
			t.localPosition = new Vector3(cellWidth * x++, 0f, t.localPosition.z);
	}
}
