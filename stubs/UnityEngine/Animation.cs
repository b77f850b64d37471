// Stand-in for Unity's Animation (engine not included): a clip plays until the next frame starts.
namespace UnityEngine
{
	public class Animation : Behaviour
	{
		private string _playing;
		private int _playFrame;

		public string clipName = "";

		public bool isPlaying { get { return _playing != null; } }

		public bool Play(string animation)
		{
			_playing = animation ?? "";
			_playFrame = Time.frameCount;
			return true;
		}

		public bool IsPlaying(string name)
		{
			return _playing != null && _playing == name;
		}

		public void Stop()
		{
			_playing = null;
		}

		// Called at the start of every frame: a clip started before this frame has ended.
		internal void Tick()
		{
			if (_playing != null && Time.frameCount > _playFrame)
				_playing = null;
		}
	}
}
