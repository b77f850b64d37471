// Stand-in for Unity's Mathf (engine not included).
using System;

namespace UnityEngine
{
	public static class Mathf
	{
		public static int Abs(int v) { return Math.Abs(v); }
		public static float Clamp(float value, float min, float max) { return value < min ? min : value > max ? max : value; }
		public static float Clamp01(float value) { return Clamp(value, 0f, 1f); }
	}
}
