// Stand-in for Unity's script attributes (engine not included): they mark code and do nothing more.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }
}
