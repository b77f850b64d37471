using UnityEngine;

/// <summary>
/// Drag scrolling of a background; mStarted is true while a drag is going on.
/// </summary>
public class ScrollItem : MonoBehaviour
{
	public bool mStarted = false;

	void Update()
	{
		// A drag lasts while a touch moves; it ends when no touch is down.
		if (Input.touchCount < 1)
		{
			mStarted = false;
			return;
		}

		Touch touch = Input.GetTouch(0);
		if (touch.phase == TouchPhase.Moved)
		{
			mStarted = true;
		}
	}
}
