// Stand-in for Unity's MonoBehaviour (engine not included): messages run by Player.Step.

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool _awakened;
		internal bool _started;
		internal int _bornFrame;

		public void Invoke(string methodName, float time)
		{
			Player.AddInvoke(this, methodName, time);
		}
	}
}
