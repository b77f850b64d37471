// Stand-in for NGUI's UIScrollView (NGUI not included): no dragging; it keeps the offset that code sets.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	public delegate void OnDragNotification();

	public enum Movement { Horizontal, Vertical, Unrestricted, Custom }
	public enum DragEffect { None, Momentum, MomentumAndSpring }
	public enum ShowCondition { Always, OnlyIfNeeded, WhenDragging }

	public Movement movement = Movement.Horizontal;
	public DragEffect dragEffect = DragEffect.MomentumAndSpring;
	public bool restrictWithinPanel = true;
	public bool disableDragIfFits;
	public bool smoothDragStart = true;
	public float momentumAmount = 35f;
	public Vector2 customMovement = new Vector2(1f, 0f);
	public Vector3 currentMomentum = Vector3.zero;
	public OnDragNotification onDragStarted;
	public OnDragNotification onDragFinished;
	public OnDragNotification onMomentumMove;
	public OnDragNotification onStoppedMoving;

	private bool mStartSaved;
	private Vector3 mStartPosition;
	private Vector2 mDragAmount = Vector2.zero;

	public UIPanel panel { get { return GetComponent<UIPanel>(); } }
	public bool isDragging { get { return false; } }
	public bool canMoveHorizontally { get { return movement != Movement.Vertical; } }
	public bool canMoveVertically { get { return movement != Movement.Horizontal; } }
	public bool shouldMoveHorizontally { get { return canMoveHorizontally; } }
	public bool shouldMoveVertically { get { return canMoveVertically; } }

	private void SaveStart()
	{
		if (!mStartSaved)
		{
			mStartSaved = true;
			mStartPosition = transform.localPosition;
		}
	}

	private void Awake()
	{
		SaveStart();
	}

	public void ResetPosition()
	{
		SaveStart();
		mDragAmount = Vector2.zero;
		transform.localPosition = mStartPosition;
		UIPanel p = panel;
		if (p != null)
			p.clipOffset = Vector2.zero;
		currentMomentum = Vector3.zero;
	}

	public void SetDragAmount(float x, float y, bool updateScrollbars)
	{
		mDragAmount = new Vector2(Mathf.Clamp01(x), Mathf.Clamp01(y));
	}

	public Vector2 dragAmount { get { return mDragAmount; } }

	public void MoveRelative(Vector3 relative)
	{
		SaveStart();
		transform.localPosition += relative;
		UIPanel p = panel;
		if (p != null)
			p.clipOffset = new Vector2(p.clipOffset.x - relative.x, p.clipOffset.y - relative.y);
	}

	public void MoveAbsolute(Vector3 absolute)
	{
	}

	public bool RestrictWithinBounds(bool instant)
	{
		return false;
	}

	public bool RestrictWithinBounds(bool instant, bool horizontal, bool vertical)
	{
		return false;
	}

	public void InvalidateBounds() { }
	public void UpdatePosition() { }
	public void UpdateScrollbars() { }
	public void UpdateScrollbars(bool recalculateBounds) { }
	public void DisableSpring() { }
	public void Scroll(float delta) { }
	public void Press(bool pressed) { }
}
