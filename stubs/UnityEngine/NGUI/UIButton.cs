// Stand-in for NGUI's UIButtonColor and UIButton (NGUI not included): onClick, isEnabled and the normal sprite.
using System.Collections.Generic;
using UnityEngine;

public class UIButtonColor : UIWidgetContainer
{
	public enum State { Normal, Disabled }

	protected State mState = State.Normal;

	public virtual void SetState(State state, bool instant)
	{
		mState = state;
	}
}

public class UIButton : UIButtonColor
{
	public static UIButton current;

	public List<EventDelegate> onClick = new List<EventDelegate>();

	private string mNormalSprite;

	private UISprite TargetSprite
	{
		get
		{
			return GetComponent<UISprite>();
		}
	}

	// The sprite shown in the normal state; setting it shows it at once unless the button is disabled.
	public string normalSprite
	{
		get
		{
			if (mNormalSprite == null)
			{
				UISprite sprite = TargetSprite;
				return sprite != null ? sprite.spriteName : null;
			}
			return mNormalSprite;
		}
		set
		{
			mNormalSprite = value;
			if (mState != State.Disabled)
				SetSprite(value);
		}
	}

	// Enabled and its collider (when it has one) enabled.
	public bool isEnabled
	{
		get
		{
			if (!enabled)
				return false;
			Collider col = GetComponent<Collider>();
			return col == null || col.enabled;
		}
		set
		{
			if (isEnabled == value)
				return;
			Collider col = GetComponent<Collider>();
			if (col != null)
			{
				col.enabled = value;
				SetState(value ? State.Normal : State.Disabled, false);
			}
			else
				enabled = value;
		}
	}

	public override void SetState(State state, bool instant)
	{
		if (mNormalSprite == null)
			mNormalSprite = normalSprite;
		base.SetState(state, instant);
		SetSprite(mNormalSprite);
	}

	private void SetSprite(string sp)
	{
		UISprite sprite = TargetSprite;
		if (sprite != null && !string.IsNullOrEmpty(sp))
			sprite.spriteName = sp;
	}

	// Sent by UICamera on a tap: runs onClick when the button is enabled.
	protected virtual void OnClick()
	{
		if (current == null && isEnabled)
		{
			current = this;
			try
			{
				EventDelegate.Execute(onClick);
			}
			finally
			{
				current = null;
			}
		}
	}
}
