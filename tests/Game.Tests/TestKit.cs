// Test kit: boots the game afresh, serves replies from the game server stand-in, steps frames, taps and reads the views.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class TestKit
{
	private const float FRAME = 1f / 30f;

	private static GameServer _server = null;

	/// <summary>
	/// A fresh game: no objects, new data folder, new game data, English, tables loaded, no server.
	/// </summary>
	public static void Boot()
	{
		StopServer();
		string dir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", dir);

		UnityEngine.Player.Reset();
		PopupManager.Instance.CloseAll();
		PlayerPrefs.DeleteAll();

		Global.Instance.Init();
		WebConnector.SERVER_URL = string.Empty;
		WebConnector.Instance.init();
		Option.SetLanguage(Option.Language.English);
		TableManager.Instance.LoadCommonLanguage();
		TableManager.Instance.LoadTable();
	}

	/// <summary>
	/// Starts the game server stand-in on a free port with these replies (path like "content/world/getTown")
	/// and points the connector at it.
	/// </summary>
	public static void Serve(params (string path, string json)[] replies)
	{
		StopServer();
		string dir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"), "data");
		foreach ((string path, string json) reply in replies)
		{
			string file = Path.Combine(dir, reply.path.Trim('/').Replace('/', Path.DirectorySeparatorChar) + ".json");
			Directory.CreateDirectory(Path.GetDirectoryName(file));
			File.WriteAllText(file, reply.json);
		}
		Directory.CreateDirectory(dir);

		int port = FreePort();
		_server = GameServer.Start(port, dir);
		WebConnector.SERVER_URL = "http://127.0.0.1:" + port + "/";
	}

	public static void Step(int frames = 1)
	{
		for (int i = 0; i < frames; i++)
			UnityEngine.Player.Step(FRAME);
	}

	/// <summary>
	/// Steps (with short real waits) until the connector has nothing queued or out, then a few frames more.
	/// </summary>
	public static void Settle()
	{
		DateTime end = DateTime.Now.AddSeconds(20);
		int idleFrames = 0;
		while (idleFrames < 5)
		{
			if (DateTime.Now > end)
				Assert.Fail("TestKit.Settle: requests still out after 20 seconds");
			UnityEngine.Player.Step(FRAME);
			if (WebConnector.Instance.IsIdle())
			{
				idleFrames++;
			}
			else
			{
				idleFrames = 0;
				Thread.Sleep(5);
			}
		}
	}

	/// <summary>
	/// Taps the active UIButton named `name`, topmost popup first, then the scene.
	/// </summary>
	public static GameObject Tap(string name)
	{
		foreach (Transform root in Roots())
		{
			foreach (UIButton button in root.GetComponentsInChildren<UIButton>())
			{
				if (button.gameObject.name == name && button.gameObject.activeInHierarchy)
				{
					UICamera.Tap(button.gameObject);
					return button.gameObject;
				}
			}
		}
		Assert.Fail("TestKit.Tap: no active button " + name);
		return null;
	}

	/// <summary>
	/// An active object named `name`, topmost popup first, then the scene; null when there is none.
	/// </summary>
	public static GameObject Find(string name)
	{
		foreach (Transform root in Roots())
		{
			Transform found = FindActive(root, name);
			if (found != null)
				return found.gameObject;
		}
		return null;
	}

	/// <summary>
	/// The text of the UILabel at `path` (a child path such as "GlobalTop/Gold/Count") under the topmost
	/// popup or the scene.
	/// </summary>
	public static string Label(string path)
	{
		foreach (Transform root in Roots())
		{
			Transform found = FindPath(root, path);
			if (found != null && found.GetComponent<UILabel>() != null)
				return found.GetComponent<UILabel>().text;
		}
		Assert.Fail("TestKit.Label: no label " + path);
		return null;
	}

	// The open popups (PopupManager puts them under PopupRoot): how many, and the topmost or null.
	public static int PopupCount()
	{
		GameObject root = GameObject.Find("PopupRoot");
		return root == null ? 0 : root.transform.childCount;
	}

	public static GameObject TopPopup()
	{
		int count = PopupCount();
		return count == 0 ? null : GameObject.Find("PopupRoot").transform.GetChild(count - 1).gameObject;
	}

	// The open popups, topmost first, then the scene.
	private static List<Transform> Roots()
	{
		List<Transform> roots = new List<Transform>();
		GameObject popupRoot = GameObject.Find("PopupRoot");
		if (popupRoot != null)
		{
			for (int i = popupRoot.transform.childCount - 1; i >= 0; i--)
			{
				Transform popup = popupRoot.transform.GetChild(i);
				if (popup.gameObject.activeInHierarchy)
					roots.Add(popup);
			}
		}
		SceneBase scene = SceneDirector.GetCurScene();
		if (scene != null)
			roots.Add(scene._root.transform);
		return roots;
	}

	private static Transform FindActive(Transform t, string name)
	{
		if (false == t.gameObject.activeInHierarchy)
			return null;
		if (t.name == name)
			return t;
		for (int i = 0; i < t.childCount; i++)
		{
			Transform found = FindActive(t.GetChild(i), name);
			if (found != null)
				return found;
		}
		return null;
	}

	// `path` from t or from any object under t.
	private static Transform FindPath(Transform t, string path)
	{
		Transform found = t.Find(path);
		if (found != null)
			return found;
		for (int i = 0; i < t.childCount; i++)
		{
			found = FindPath(t.GetChild(i), path);
			if (found != null)
				return found;
		}
		return null;
	}

	private static void StopServer()
	{
		if (_server != null)
		{
			_server.Stop();
			_server = null;
		}
	}

	private static int FreePort()
	{
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		int port = ((IPEndPoint)listener.LocalEndpoint).Port;
		listener.Stop();
		return port;
	}
}
