// Stand-in for Unity's Time (engine not included): Player.Step advances it.

namespace UnityEngine
{
	/// <summary>
	/// Moves only through Advance, unlike Unity's per-frame engine clock.
	/// </summary>
	public static class Time
	{
		public static float deltaTime { get; private set; }
		public static float time { get; private set; }
		public static float unscaledTime { get; private set; }
		public static int frameCount { get; private set; }
		public static float timeScale { get; set; } = 1f;

		internal static void Advance(float seconds)
		{
			frameCount++;
			unscaledTime += seconds;
			deltaTime = seconds * timeScale;
			time += deltaTime;
		}

		internal static void ResetTime()
		{
			deltaTime = 0f;
			time = 0f;
			unscaledTime = 0f;
			frameCount = 0;
			timeScale = 1f;
		}
	}
}
