// Stand-in for Unity's Animation (engine not included): a clip plays until the next frame starts.
namespace UnityEngine
{
	public class Animation : Behaviour
	{
		private string _playing;
		private int _playFrame;

		public string clipName = "";
		public bool playAutomatically = true;
		public WrapMode wrapMode = WrapMode.Default;

		public bool isPlaying { get { return _playing != null; } }

		public bool Play()
		{
			return Play(clipName);
		}

		public bool Play(string animation)
		{
			_playing = animation ?? "";
			_playFrame = Time.frameCount;
			return true;
		}

		public bool Play(PlayMode mode)
		{
			return Play();
		}

		public bool Play(string animation, PlayMode mode)
		{
			return Play(animation);
		}

		public void CrossFade(string animation)
		{
			Play(animation);
		}

		public void CrossFade(string animation, float fadeLength)
		{
			Play(animation);
		}

		public bool IsPlaying(string name)
		{
			return _playing != null && _playing == name;
		}

		public void Stop()
		{
			_playing = null;
		}

		public void Stop(string name)
		{
			if (_playing == name)
				_playing = null;
		}

		public void Rewind()
		{
		}

		public void Sample()
		{
		}

		// Called at the start of every frame: a clip started before this frame has ended.
		internal void Tick()
		{
			if (_playing != null && Time.frameCount > _playFrame)
				_playing = null;
		}
	}

	public enum PlayMode
	{
		StopSameLayer = 0,
		StopAll = 4
	}

	public enum WrapMode
	{
		Default = 0,
		Once = 1,
		Clamp = 1,
		Loop = 2,
		PingPong = 4,
		ClampForever = 8
	}
}
