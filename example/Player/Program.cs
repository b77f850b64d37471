// The host's part: plays a scene through SceneDirector, steps frames and takes typed commands from stdin.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using UnityEngine;

public static class Program
{
	private const float FRAME = 1f / 30f;

	private static readonly BlockingCollection<string> _lines = new BlockingCollection<string>();

	public static int Main(string[] args)
	{
		string scene = args.Length > 0 ? args[0] : "Title";

		Thread reader = new Thread(() =>
		{
			string line;
			while ((line = Console.ReadLine()) != null)
				_lines.Add(line);
			_lines.CompleteAdding();
		});
		reader.IsBackground = true;
		reader.Start();

		SceneDirector.ChangeScene(scene);
		Settle();

		while (true)
		{
			string line;
			if (_lines.TryTake(out line, 0))
			{
				Console.WriteLine("> " + line);
				if (false == Run(line.Trim()))
					break;
				Settle();
			}
			else if (_lines.IsCompleted)
			{
				break;
			}
			else
			{
				// Nothing typed yet: the game goes on in real time.
				Frame();
				Thread.Sleep(33);
			}
		}
		Console.WriteLine("Player: quit");
		return 0;
	}

	// One command; false ends the program.
	private static bool Run(string line)
	{
		string command = line;
		string rest = string.Empty;
		int space = line.IndexOf(' ');
		if (space > 0)
		{
			command = line.Substring(0, space);
			rest = line.Substring(space + 1).Trim();
		}

		switch (command)
		{
		case "":
			break;
		case "click":
			GameObject button = FindButton(rest);
			if (button == null)
				Console.WriteLine("Player: no active button " + rest);
			else
				UICamera.Tap(button);
			break;
		case "type":
			UIInput input = FindInput();
			if (input == null)
				Console.WriteLine("Player: no active input");
			else
				input.Type(rest);
			break;
		case "back":
			UnityEngine.Player.PressBack();
			break;
		case "wait":
			float seconds = float.Parse(rest, CultureInfo.InvariantCulture);
			for (float t = 0f; t < seconds; t += FRAME)
				Frame();
			break;
		case "show":
			foreach (Transform root in Roots())
				Show(root, 0);
			break;
		case "quit":
			return false;
		default:
			Console.WriteLine("Player: commands are click NAME, type TEXT, back, wait SECONDS, show, quit");
			break;
		}
		return true;
	}

	// One frame; a real pause while requests are out, so their answers can come in.
	private static void Frame()
	{
		UnityEngine.Player.Step(FRAME);
		if (false == WebConnector.Instance.IsIdle())
			Thread.Sleep(10);
	}

	// Steps until nothing is out and the game has been quiet for a second and a half (at most 60 seconds).
	private static void Settle()
	{
		int idleFrames = 0;
		DateTime end = DateTime.Now.AddSeconds(60);
		while (idleFrames < 45 && DateTime.Now < end)
		{
			Frame();
			idleFrames = WebConnector.Instance.IsIdle() ? idleFrames + 1 : 0;
		}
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

	private static GameObject FindButton(string name)
	{
		foreach (Transform root in Roots())
		{
			foreach (UIButton button in root.GetComponentsInChildren<UIButton>())
			{
				if (button.gameObject.name == name && button.gameObject.activeInHierarchy)
					return button.gameObject;
			}
		}
		return null;
	}

	// The selected input, else the first active one (topmost popup first).
	private static UIInput FindInput()
	{
		if (UIInput.selection != null && UIInput.selection.gameObject.activeInHierarchy)
			return UIInput.selection;
		foreach (Transform root in Roots())
		{
			foreach (UIInput input in root.GetComponentsInChildren<UIInput>())
				return input;
		}
		return null;
	}

	private static void Show(Transform t, int depth)
	{
		if (false == t.gameObject.activeSelf)
			return;
		string line = new string(' ', depth * 2) + t.name;
		UILabel label = t.GetComponent<UILabel>();
		if (label != null)
			line += " \"" + label.text + "\"";
		if (t.GetComponent<UIButton>() != null)
			line += " [button]";
		Console.WriteLine(line);
		for (int i = 0; i < t.childCount; i++)
			Show(t.GetChild(i), depth + 1);
	}
}
