// Stand-in for NGUI's UIEventListener (NGUI not included): delegates called by the events UICamera sends.
using UnityEngine;

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);
	public delegate void BoolDelegate(GameObject go, bool state);

	public object parameter;
	public VoidDelegate onClick;
	public VoidDelegate onDoubleClick;
	public VoidDelegate onSubmit;
	public BoolDelegate onPress;
	public BoolDelegate onSelect;

	private void OnClick() { if (onClick != null) onClick(gameObject); }
	private void OnDoubleClick() { if (onDoubleClick != null) onDoubleClick(gameObject); }
	private void OnSubmit() { if (onSubmit != null) onSubmit(gameObject); }
	private void OnPress(bool isPressed) { if (onPress != null) onPress(gameObject, isPressed); }
	private void OnSelect(bool selected) { if (onSelect != null) onSelect(gameObject, selected); }

	public static UIEventListener Get(GameObject go)
	{
		UIEventListener listener = go.GetComponent<UIEventListener>();
		if (listener == null)
			listener = go.AddComponent<UIEventListener>();
		return listener;
	}
}
