using UnityEngine;

/// <summary>
/// Message box: a popup with a Label and the buttons Yes and Close (MsgBox_One shows Yes only).
/// The callback gets the box and the pressed button; the box closes after the callback.
/// </summary>
public class MsgBox : PopupBase
{
	public enum MSGBOXTYPE
	{
		MsgBox_One,
		MsgBox_Two,
	}

	public delegate void MsgBoxCallback(GameObject obj, UIButton btn);

	private static MsgBox _instance = null;

	public static MsgBox Instance
	{
		get
		{
			if (_instance == null)
			{
				GameObject obj = new GameObject("MsgBoxManager");
				_instance = obj.AddComponent<MsgBox>();
			}
			return _instance;
		}
	}

	private MsgBoxCallback _callback = null;

	public GameObject Show(MSGBOXTYPE type, int stringId, MsgBoxCallback callback = null)
	{
		return Show(type, TableManager.String(stringId), callback);
	}

	public GameObject Show(MSGBOXTYPE type, string msg, MsgBoxCallback callback = null)
	{
		MsgBox box = PopupManager.Instance.Show<MsgBox>(PopupManager.PopupType.MsgBox, Define.PopupAnimation.Open, true);
		box.SetBox(type, msg, callback);
		Log.Normal("MsgBox.Show " + msg);
		return box.gameObject;
	}

	private void SetBox(MSGBOXTYPE type, string msg, MsgBoxCallback callback)
	{
		_callback = callback;

		transform.Find("Label").GetComponent<UILabel>().text = msg;
		transform.Find("Yes").gameObject.SetActive(true);
		transform.Find("Close").gameObject.SetActive(type == MSGBOXTYPE.MsgBox_Two);
	}

	/// <summary>
	/// Sets the texts of the Yes and Close buttons from common strings.
	/// </summary>
	public void ChangeLabelButton(GameObject box, int yesStringId, int closeStringId)
	{
		box.transform.Find("Yes").Find("Label").GetComponent<UILabel>().text = TableManager.CommonString(yesStringId);
		box.transform.Find("Close").Find("Label").GetComponent<UILabel>().text = TableManager.CommonString(closeStringId);
	}

	public void Close(GameObject box)
	{
		PopupManager.Instance.Close(box, Define.PopupAnimation.Close);
	}

	public override void Message(UIButton btn)
	{
		GameObject box = gameObject;
		MsgBoxCallback callback = _callback;
		_callback = null;

		if (callback != null)
		{
			callback(box, btn);
		}

		// Callbacks mostly close the box themselves; a box they leave open closes here.
		PopupManager.Instance.Close(box, Define.PopupAnimation.Close);
	}
}
