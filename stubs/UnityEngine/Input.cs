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
		public static Touch[] touches { get { return _touches.ToArray(); } }
		public static bool touchSupported { get { return true; } }
		public static bool multiTouchEnabled { get; set; }
		public static Vector3 mousePosition { get; set; }
		public static bool anyKey { get { return _keys.Count > 0 || _touches.Count > 0; } }
		public static bool anyKeyDown { get { return anyKey; } }

		public static Touch GetTouch(int index)
		{
			return _touches[index];
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return _keys.Contains(key);
		}

		public static bool GetKeyUp(KeyCode key)
		{
			return _keys.Contains(key);
		}

		public static bool GetKey(KeyCode key)
		{
			return _keys.Contains(key);
		}

		public static bool GetMouseButtonDown(int button)
		{
			return button == 0 && _touches.Count > 0 && _touches[0].phase == TouchPhase.Began;
		}

		public static bool GetMouseButtonUp(int button)
		{
			return button == 0 && _touches.Count > 0 && _touches[0].phase == TouchPhase.Ended;
		}

		public static bool GetMouseButton(int button)
		{
			return button == 0 && _touches.Count > 0;
		}

		// A touch reported during the next frame.
		internal static void AddTouch(TouchPhase phase, Vector2 position)
		{
			_pendingTouches.Add(new Touch { fingerId = _pendingTouches.Count, phase = phase, position = position, tapCount = 1 });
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

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public float deltaTime { get; set; }
		public int tapCount { get; set; }
		public TouchPhase phase { get; set; }
	}

	public enum TouchPhase
	{
		Began = 0,
		Moved = 1,
		Stationary = 2,
		Ended = 3,
		Canceled = 4
	}
}
