// Stand-in for Unity's player loop (engine not included): the host and tests drive frames through it.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Player
	{
		private class InvokeEntry
		{
			public MonoBehaviour target;
			public string method;
			public float due;
			public long order;
		}

		private static readonly List<GameObject> _objects = new List<GameObject>();
		private static readonly List<InvokeEntry> _invokes = new List<InvokeEntry>();
		private static readonly List<KeyValuePair<Object, float>> _destroys = new List<KeyValuePair<Object, float>>();
		private static long _invokeOrder;
		internal static bool _inClick;

		// Runs one frame of the given length: Start, Update, due Invokes, LateUpdate.
		public static void Step(float seconds)
		{
			Time.Advance(seconds);
			Input.BeginFrame();

			foreach (GameObject go in LiveObjects())
			{
				foreach (Component c in go._components.ToArray())
				{
					Animation a = c as Animation;
					if (!ReferenceEquals(a, null))
						a.Tick();
				}
			}

			foreach (KeyValuePair<Object, float> d in _destroys.ToArray())
			{
				if (d.Value <= Time.time)
				{
					_destroys.Remove(d);
					Object.DestroyNow(d.Key);
				}
			}

			List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
			foreach (GameObject go in LiveObjects())
			{
				if (!go.activeInHierarchy)
					continue;
				foreach (Component c in go._components)
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (!ReferenceEquals(mb, null) && mb._awakened && mb._bornFrame < Time.frameCount)
						behaviours.Add(mb);
				}
			}

			foreach (MonoBehaviour mb in behaviours)
			{
				if (!mb._started && Running(mb))
				{
					mb._started = true;
					Lifecycle.Call(mb, "Start");
				}
			}
			foreach (MonoBehaviour mb in behaviours)
			{
				if (mb._started && Running(mb))
					Lifecycle.Call(mb, "Update");
			}

			RunInvokes();

			foreach (MonoBehaviour mb in behaviours)
			{
				if (mb._started && Running(mb))
					Lifecycle.Call(mb, "LateUpdate");
			}

			Input.EndFrame();
		}

		// Destroys every object and clears pending invokes, input and time.
		public static void Reset()
		{
			foreach (GameObject go in LiveObjects())
			{
				if (!go._destroyed && ReferenceEquals(go.transform._parent, null))
					go.DestroyHierarchy();
			}
			foreach (GameObject go in LiveObjects())
				go.DestroyHierarchy();
			_objects.Clear();
			_invokes.Clear();
			_destroys.Clear();
			Time.ResetTime();
			Input.ResetInput();
			Application.ResetForTest();
			UICamera.ResetState();
			UIInput.ResetState();
		}

		// The device's back key: Input.GetKeyDown(KeyCode.Escape) is true during the next frame.
		public static void PressBack()
		{
			Input.PressKey(KeyCode.Escape);
		}

		// The frame a new behaviour belongs to: Unity runs its first Update the frame after. A tap's click
		// belongs to the next frame (the one its touch ends in), so what the click makes starts a frame later.
		internal static int BirthFrame()
		{
			return _inClick ? Time.frameCount + 1 : Time.frameCount;
		}

		private static bool Running(MonoBehaviour mb)
		{
			return !mb._destroyed && mb._enabled && mb._gameObject.activeInHierarchy;
		}

		internal static void Register(GameObject go)
		{
			_objects.Add(go);
		}

		internal static void Unregister(GameObject go)
		{
			_objects.Remove(go);
		}

		internal static GameObject[] LiveObjects()
		{
			return _objects.ToArray();
		}

		internal static void Forget(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (ReferenceEquals(mb, null))
				return;
			_invokes.RemoveAll(e => ReferenceEquals(e.target, mb));
		}

		internal static void ScheduleDestroy(Object obj, float when)
		{
			_destroys.Add(new KeyValuePair<Object, float>(obj, when));
		}

		internal static void AddInvoke(MonoBehaviour mb, string method, float delay)
		{
			_invokes.Add(new InvokeEntry { target = mb, method = method, due = Time.time + delay, order = _invokeOrder++ });
		}

		private static void RunInvokes()
		{
			List<InvokeEntry> due = _invokes.FindAll(e => e.due <= Time.time);
			due.Sort((a, b) => a.due != b.due ? a.due.CompareTo(b.due) : a.order.CompareTo(b.order));
			foreach (InvokeEntry e in due)
			{
				if (!_invokes.Contains(e))
					continue;
				_invokes.Remove(e);
				if (e.target._destroyed)
					continue;
				if (!Lifecycle.Call(e.target, e.method))
					Debug.LogError("Trying to Invoke method: " + e.target.GetType().Name + "." + e.method + " couldn't be called.");
			}
		}
	}
}
