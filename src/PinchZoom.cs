using UnityEngine;

/// <summary>
/// Two-finger zoom of a background; IsScaling is true while two touches are down.
/// </summary>
public class PinchZoom : MonoBehaviour
{
	private bool _isScaling = false;

	public bool IsScaling()
	{
		return _isScaling;
	}

	void Update()
	{
		_isScaling = Input.touchCount >= 2;
	}
}
