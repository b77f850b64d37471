// Stand-in for NGUI's UIButtonColor and UIButton (NGUI not included): onClick, isEnabled and the state sprites.
using System.Collections.Generic;
using UnityEngine;

public class UIButtonColor : UIWidgetContainer
{
	public enum State { Normal, Hover, Pressed, Disabled }

	public GameObject tweenTarget;
	public Color hover = new Color(225f / 255f, 200f / 255f, 150f / 255f, 1f);
	public Color pressed = new Color(183f / 255f, 163f / 255f, 123f / 255f, 1f);
	public Color disabledColor = Color.grey;
	public float duration = 0.2f;

	protected State mState = State.Normal;

	public State state
	{
		get { return mState; }
		set { SetState(value, false); }
	}

	public virtual bool isEnabled
	{
		get { return enabled; }
		set { enabled = value; }
	}

	public virtual void SetState(State state, bool instant)
	{
		mState = state;
	}

	public void ResetDefaultColor() { }

	public void UpdateColor(bool instant) { }
}

public class UIButton : UIButtonColor
{
	public static UIButton current;

	public List<EventDelegate> onClick = new List<EventDelegate>();
	public bool dragHighlight;
	public string hoverSprite;
	public string pressedSprite;
	public string disabledSprite;
	public bool pixelSnap;

	private string mNormalSprite;

	private UISprite TargetSprite
	{
		get
		{
			GameObject go = tweenTarget != null ? tweenTarget : gameObject;
			return go.GetComponent<UISprite>();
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
	public override bool isEnabled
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
		switch (state)
		{
			case State.Normal: SetSprite(mNormalSprite); break;
			case State.Hover: SetSprite(string.IsNullOrEmpty(hoverSprite) ? mNormalSprite : hoverSprite); break;
			case State.Pressed: SetSprite(string.IsNullOrEmpty(pressedSprite) ? mNormalSprite : pressedSprite); break;
			case State.Disabled: SetSprite(string.IsNullOrEmpty(disabledSprite) ? mNormalSprite : disabledSprite); break;
		}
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
