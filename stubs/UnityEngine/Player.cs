// Stand-in for Unity's player loop (engine not included): the host and tests drive frames through it.
using System;
using System.Collections;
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
			public float repeat;
			public long order;
		}

		private static readonly List<GameObject> _objects = new List<GameObject>();
		private static readonly List<InvokeEntry> _invokes = new List<InvokeEntry>();
		private static readonly List<Coroutine> _coroutines = new List<Coroutine>();
		private static readonly List<KeyValuePair<Object, float>> _destroys = new List<KeyValuePair<Object, float>>();
		private static long _invokeOrder;
		internal static bool _inClick;

		// Runs one frame of the given length: Start, Update, due Invokes, coroutines, LateUpdate.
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
			RunCoroutines();

			foreach (MonoBehaviour mb in behaviours)
			{
				if (mb._started && Running(mb))
					Lifecycle.Call(mb, "LateUpdate");
			}

			Input.EndFrame();
		}

		// Destroys every object and clears pending invokes, coroutines, input and time.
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
			_coroutines.Clear();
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
			StopAllCoroutines(mb);
		}

		internal static void ScheduleDestroy(Object obj, float when)
		{
			_destroys.Add(new KeyValuePair<Object, float>(obj, when));
		}

		internal static void AddInvoke(MonoBehaviour mb, string method, float delay, float repeat)
		{
			_invokes.Add(new InvokeEntry { target = mb, method = method, due = Time.time + delay, repeat = repeat, order = _invokeOrder++ });
		}

		internal static void CancelInvoke(MonoBehaviour mb, string method)
		{
			_invokes.RemoveAll(e => ReferenceEquals(e.target, mb) && (method == null || e.method == method));
		}

		internal static bool IsInvoking(MonoBehaviour mb, string method)
		{
			return _invokes.Exists(e => ReferenceEquals(e.target, mb) && (method == null || e.method == method));
		}

		private static void RunInvokes()
		{
			List<InvokeEntry> due = _invokes.FindAll(e => e.due <= Time.time);
			due.Sort((a, b) => a.due != b.due ? a.due.CompareTo(b.due) : a.order.CompareTo(b.order));
			foreach (InvokeEntry e in due)
			{
				if (!_invokes.Contains(e))
					continue;
				if (e.repeat > 0f)
					e.due += e.repeat;
				else
					_invokes.Remove(e);
				if (e.target._destroyed)
					continue;
				if (!Lifecycle.Call(e.target, e.method))
					Debug.LogError("Trying to Invoke method: " + e.target.GetType().Name + "." + e.method + " couldn't be called.");
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
		{
			if (routine == null)
			{
				Debug.LogError("StartCoroutine: the routine is null");
				return null;
			}
			if (!mb._gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + mb.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine { _owner = mb, _routine = routine };
			_coroutines.Add(co);
			Advance(co);
			return co;
		}

		private static void Advance(Coroutine co)
		{
			co._waitFor = null;
			co._resumeTime = 0f;
			try
			{
				if (!co._routine.MoveNext())
				{
					Finish(co);
					return;
				}
			}
			catch (Exception e)
			{
				Debug.LogException(e);
				Finish(co);
				return;
			}
			object y = co._routine.Current;
			co._resumeFrame = Time.frameCount + 1;
			if (y is WaitForSeconds)
				co._resumeTime = Time.time + ((WaitForSeconds)y)._seconds;
			else if (y is Coroutine)
				co._waitFor = y;
			else if (y is CustomYieldInstruction)
				co._waitFor = y;
			else if (y is IEnumerator)
				co._waitFor = StartCoroutine(co._owner, (IEnumerator)y);
		}

		private static void Finish(Coroutine co)
		{
			co._done = true;
			_coroutines.Remove(co);
		}

		private static bool Ready(Coroutine co)
		{
			Coroutine inner = co._waitFor as Coroutine;
			if (inner != null)
				return inner._done;
			CustomYieldInstruction custom = co._waitFor as CustomYieldInstruction;
			if (custom != null)
				return !custom.keepWaiting;
			return Time.frameCount >= co._resumeFrame && Time.time >= co._resumeTime;
		}

		private static void RunCoroutines()
		{
			foreach (Coroutine co in _coroutines.ToArray())
			{
				if (co._done || !_coroutines.Contains(co))
					continue;
				if (co._owner._destroyed || !co._owner._gameObject.activeInHierarchy)
					continue;
				if (Ready(co))
					Advance(co);
			}
		}

		internal static void StopCoroutine(MonoBehaviour mb, IEnumerator routine, Coroutine coroutine, string method)
		{
			foreach (Coroutine co in _coroutines.ToArray())
			{
				if (!ReferenceEquals(co._owner, mb))
					continue;
				if ((routine != null && ReferenceEquals(co._routine, routine)) || (coroutine != null && ReferenceEquals(co, coroutine)) || (method != null && co._methodName == method))
					Finish(co);
			}
		}

		internal static void StopAllCoroutines(MonoBehaviour mb)
		{
			foreach (Coroutine co in _coroutines.ToArray())
			{
				if (ReferenceEquals(co._owner, mb))
					Finish(co);
			}
		}
	}
}
