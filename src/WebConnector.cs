using UnityEngine;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// Sends the queued requests to the game server, one each frame, and hands every reply to its request.
/// A locking request holds the others back until it is answered.
/// </summary>
public class WebConnector : MonoBehaviour
{
	public delegate WWWParamOutput WebResult(string response);

	/// <summary>
	/// Server address; read from the environment settings when empty.
	/// </summary>
	public static string SERVER_URL = string.Empty;

	private static WebConnector _instance = null;

	private List<WWWData> _queue = new List<WWWData>();
	private List<KeyValuePair<WWWData, WWW>> _sending = new List<KeyValuePair<WWWData, WWW>>();
	private GameObject _indicator = null;

	public static WebConnector Instance
	{
		get
		{
			if (_instance == null)
			{
				GameObject obj = new GameObject("WebConnector");
				_instance = obj.AddComponent<WebConnector>();
			}
			return _instance;
		}
	}

	/// <summary>
	/// isLock false: other requests may be out at the same time ("No Lock").
	/// </summary>
	public static WebFormat getWebFormat(string baseURL, WWWParamInput input, WebResult callback, bool isLock = true)
	{
		return new WebFormat(baseURL, input, callback, isLock);
	}

	public T Add<T>() where T : WWWData, new()
	{
		return new T();
	}

	public void Enqueue(WWWData data)
	{
		_queue.Add(data);
	}

	/// <summary>
	/// Drops every queued request and forgets the ones that are out.
	/// </summary>
	public void init()
	{
		_queue.Clear();
		_sending.Clear();
		UpdateIndicator();
	}

	/// <summary>
	/// True when nothing is queued or out.
	/// </summary>
	public bool IsIdle()
	{
		return _queue.Count == 0 && _sending.Count == 0;
	}

	private void Update()
	{
		for (int i = 0; i < _sending.Count; ++i)
		{
			if (_sending[i].Value.isDone)
			{
				KeyValuePair<WWWData, WWW> done = _sending[i];
				_sending.RemoveAt(i);
				Receive(done.Key, done.Value);
				break;
			}
		}

		if (_queue.Count > 0 && false == IsLockOut())
		{
			WWWData next = _queue[0];
			if (false == next._webFormat._lock || _sending.Count == 0)
			{
				_queue.RemoveAt(0);
				Send(next);
			}
		}
	}

	private bool IsLockOut()
	{
		foreach (KeyValuePair<WWWData, WWW> pair in _sending)
		{
			if (pair.Key._webFormat._lock)
				return true;
		}
		return false;
	}

	private void Send(WWWData data)
	{
		if (string.IsNullOrEmpty(SERVER_URL))
		{
			SERVER_URL = Global.Instance.GetEnvironmentConfig("SERVER_URL");
		}

		string json = JsonUtility.ToJson(data._webFormat._input);
		Log.Normal("WebConnector.Send " + data._webFormat._url + " " + json);

		Dictionary<string, string> headers = new Dictionary<string, string>();
		headers["Content-Type"] = "application/json";
		WWW www = new WWW(SERVER_URL + data._webFormat._url, Encoding.UTF8.GetBytes(json), headers);
		_sending.Add(new KeyValuePair<WWWData, WWW>(data, www));

		if (data._reqButton != null)
		{
			data._reqButton.isEnabled = false;
		}
		UpdateIndicator();
	}

	private void Receive(WWWData data, WWW www)
	{
		if (data._reqButton != null)
		{
			data._reqButton.isEnabled = true;
		}
		UpdateIndicator();

		if (false == string.IsNullOrEmpty(www.error))
		{
			Log.Error("WebConnector.Receive " + data._webFormat._url + " " + www.error);
			// The box's OK sends the unanswered request again.
			MsgBox.Instance.Show(MsgBox.MSGBOXTYPE.MsgBox_One, "Network error: " + www.error, (box, btn) => Enqueue(data));
			return;
		}

		Log.Normal("WebConnector.Receive " + data._webFormat._url);
		data._webFormat._callback(www.text);
	}

	private void UpdateIndicator()
	{
		bool show = false;
		foreach (KeyValuePair<WWWData, WWW> pair in _sending)
		{
			show |= pair.Key.isCreateIndicator;
		}

		if (show && _indicator == null)
		{
			_indicator = new GameObject("Indicator");
		}
		else if (false == show && _indicator != null)
		{
			Destroy(_indicator);
			_indicator = null;
		}
	}
}
