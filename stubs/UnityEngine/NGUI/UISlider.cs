// Stand-in for NGUI's UIProgressBar and UISlider (NGUI not included): a value from 0 to 1 with onChange.
using System.Collections.Generic;
using UnityEngine;

public class UIProgressBar : UIWidgetContainer
{
	public delegate void OnDragFinished();

	public static UIProgressBar current;

	public OnDragFinished onDragFinished;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	protected float mValue = 1f;

	// Setting a different value runs onChange with UIProgressBar.current set.
	public float value
	{
		get { return mValue; }
		set { Set(value, true); }
	}

	protected void Set(float input, bool notify)
	{
		float val = Mathf.Clamp01(input);
		if (mValue == val)
			return;
		float before = value;
		mValue = val;
		if (notify && before != value && current == null && EventDelegate.IsValid(onChange))
		{
			current = this;
			try
			{
				EventDelegate.Execute(onChange);
			}
			finally
			{
				current = null;
			}
		}
	}
}

public class UISlider : UIProgressBar
{
}
