// Stand-in for Unity's MonoBehaviour (engine not included): messages run by Player.Step.
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool _awakened;
		internal bool _started;
		internal int _bornFrame;

		public bool useGUILayout { get; set; } = true;

		public void Invoke(string methodName, float time)
		{
			Player.AddInvoke(this, methodName, time, -1f);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Player.AddInvoke(this, methodName, time, repeatRate);
		}

		public void CancelInvoke()
		{
			Player.CancelInvoke(this, null);
		}

		public void CancelInvoke(string methodName)
		{
			Player.CancelInvoke(this, methodName);
		}

		public bool IsInvoking()
		{
			return Player.IsInvoking(this, null);
		}

		public bool IsInvoking(string methodName)
		{
			return Player.IsInvoking(this, methodName);
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Player.StartCoroutine(this, routine);
		}

		public Coroutine StartCoroutine(string methodName)
		{
			return StartCoroutine(methodName, null);
		}

		public Coroutine StartCoroutine(string methodName, object value)
		{
			IEnumerator routine = Lifecycle.CallForResult(this, methodName, value) as IEnumerator;
			if (routine == null)
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			Coroutine c = Player.StartCoroutine(this, routine);
			if (c != null)
				c._methodName = methodName;
			return c;
		}

		public void StopCoroutine(IEnumerator routine)
		{
			Player.StopCoroutine(this, routine, null, null);
		}

		public void StopCoroutine(Coroutine routine)
		{
			Player.StopCoroutine(this, null, routine, null);
		}

		public void StopCoroutine(string methodName)
		{
			Player.StopCoroutine(this, null, null, methodName);
		}

		public void StopAllCoroutines()
		{
			Player.StopAllCoroutines(this);
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}
	}
}
