using UnityEngine;

/// <summary>
/// Base of every popup. PopupManager wires the popup's buttons to Message when it shows it.
/// </summary>
public class PopupBase : MonoBehaviour
{
	public PopupManager.PopupType _popupType;

	public virtual void Message(UIButton btn)
	{
	}

	/// <summary>
	/// The device's back key while this popup is the topmost: presses its Close button if it has one.
	/// true = handled.
	/// </summary>
	public virtual bool AndroidBackButton()
	{
		Transform close = transform.Find("Close");
		if (close == null || !close.gameObject.activeInHierarchy)
			return false;

		UIButton btn = close.GetComponent<UIButton>();
		if (btn == null || btn.onClick.Count < 1)
			return false;

		EventDelegate.Execute(btn.onClick);
		return true;
	}
}
