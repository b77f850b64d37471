/*
 * AddMsg copies the hidden MsgClone label under the Top or Center node and records its lifetime.
 * Update counts every recorded lifetime down each frame and destroys a label once it runs out. The
 * single instance is created from its prefab on first use.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Toast messages: a label shown at the top or the center that goes after its seconds.
/// View: Resources/Popup/InstanceMsg.prefab (Top, Center, hidden MsgClone label).
/// </summary>
public class InstanceMsg : MonoBehaviour
{
	public enum Position
	{
		Top,
		Center,
	}

	private const float DEFAULT_TIME = 2.0f;

	private class MsgInfo
	{
		public GameObject _obj;
		public float _remain;
	}

	private static InstanceMsg _instance = null;

	public static InstanceMsg Instance
	{
		get
		{
			if (_instance == null)
			{
				GameObject prefab = Resources.Load<GameObject>("Popup/InstanceMsg");
				GameObject obj = Object.Instantiate(prefab);
				obj.name = "InstanceMsg";
				_instance = obj.GetComponent<InstanceMsg>();
			}
			return _instance;
		}
	}

	private List<MsgInfo> _msgList = new List<MsgInfo>();

	public void AddMsg(int stringId, Position pos, float time = DEFAULT_TIME)
	{
		AddMsg(TableManager.String(stringId), pos, time);
	}

	public void AddMsg(string msg, Position pos, float time = DEFAULT_TIME)
	{
		Transform parent = transform.Find(pos.ToString());
		GameObject clone = transform.Find("MsgClone").gameObject;

		// The copy is activated because the template stays hidden.
		GameObject obj = NGUITools.AddChild(parent.gameObject, clone);
		obj.name = "Msg";
		obj.GetComponent<UILabel>().text = msg;
		obj.SetActive(true);

		MsgInfo info = new MsgInfo();
		info._obj = obj;
		info._remain = time;
		_msgList.Add(info);

		Log.Normal("InstanceMsg " + msg);
	}

	void Update()
	{
		// Iterating backwards lets RemoveAt drop an entry without skipping the next one.
		for (int i = _msgList.Count - 1; i >= 0; i--)
		{
			MsgInfo info = _msgList[i];
			// Example: with the default 2 seconds at 60 frames a second, a label lasts about 120
			// frames.
			info._remain -= Time.deltaTime;
			if (info._remain <= 0.0f)
			{
				Destroy(info._obj);
				_msgList.RemoveAt(i);
			}
		}
	}
}
