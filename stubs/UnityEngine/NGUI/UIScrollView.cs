// Stand-in for NGUI's UIScrollView (NGUI not included): no dragging; ResetPosition puts it back where it started.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	private bool mStartSaved;
	private Vector3 mStartPosition;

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
		transform.localPosition = mStartPosition;
	}
}
