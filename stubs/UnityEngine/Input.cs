// Stand-in for Unity's Input (engine not included): touches and keys are fed by UICamera.Tap and Player.PressBack.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		private static readonly List<Touch> _pendingTouches = new List<Touch>();
		private static readonly List<Touch> _touches = new List<Touch>();
		private static readonly HashSet<KeyCode> _pendingKeys = new HashSet<KeyCode>();
		private static readonly HashSet<KeyCode> _keys = new HashSet<KeyCode>();

		public static int touchCount { get { return _touches.Count; } }

		public static Touch GetTouch(int index)
		{
			return _touches[index];
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return _keys.Contains(key);
		}

		// A touch reported during the next frame.
		internal static void AddTouch(TouchPhase phase)
		{
			_pendingTouches.Add(new Touch { phase = phase });
		}

		internal static void PressKey(KeyCode key)
		{
			_pendingKeys.Add(key);
		}

		internal static void BeginFrame()
		{
			_touches.Clear();
			_touches.AddRange(_pendingTouches);
			_pendingTouches.Clear();
			_keys.Clear();
			_keys.UnionWith(_pendingKeys);
			_pendingKeys.Clear();
		}

		internal static void EndFrame()
		{
			_touches.Clear();
			_keys.Clear();
		}

		internal static void ResetInput()
		{
			_pendingTouches.Clear();
			_touches.Clear();
			_pendingKeys.Clear();
			_keys.Clear();
		}
	}

	/// <summary>
	/// Only the phase is kept here; Unity's Touch also carries position, finger id and more.
	/// </summary>
	public struct Touch
	{
		public TouchPhase phase { get; set; }
	}

	/// <summary>
	/// Two of Unity's five phases, with Unity's numbers.
	/// </summary>
	public enum TouchPhase
	{
		Moved = 1,
		Ended = 3,
	}
}
