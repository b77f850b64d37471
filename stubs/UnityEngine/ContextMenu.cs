// Stand-in for Unity's ContextMenu attribute (engine not included): marks an editor menu entry, does nothing.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
	public sealed class ContextMenu : Attribute
	{
		public ContextMenu(string itemName) { }
	}
}
