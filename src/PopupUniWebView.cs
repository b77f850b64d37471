using UnityEngine;
using System;

/// <summary>
/// Web page popup. The embedded web view is not on this machine: the popup shows the address it was given.
/// </summary>
public class PopupUniWebView : PopupBase
{
	private string _url = string.Empty;
	private Action _onClose;

	public void InitPopup(string url, Action onClose)
	{
		_url = url;
		_onClose = onClose;

		transform.Find("Url").GetComponent<UILabel>().text = _url;
	}

	public override void Message(UIButton btn)
	{
		if (btn.gameObject.name.Equals("Close"))
		{
			PopupManager.Instance.Close(gameObject, Define.PopupAnimation.Close);

			if (null != _onClose)
			{
				_onClose();
			}
		}
	}
}
