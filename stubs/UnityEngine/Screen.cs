// Stand-in for Unity's Screen and SleepTimeout (engine not included): the screen settings the options change.
namespace UnityEngine
{
	public static class Screen
	{
		public static bool fullScreen { get; set; } = true;
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}
}
