// Stand-in for Unity's message dispatch (Awake, OnEnable, OnDisable, OnDestroy...) to MonoBehaviours (engine not included).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Lifecycle
	{
		private const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		private static readonly Dictionary<string, MethodInfo> _cache = new Dictionary<string, MethodInfo>();

		// The most derived method of that name, any visibility; prefers the one taking argCount parameters.
		internal static MethodInfo FindMethod(Type type, string name, int argCount)
		{
			string key = type.AssemblyQualifiedName + "|" + name + "|" + argCount;
			MethodInfo found;
			if (_cache.TryGetValue(key, out found))
				return found;
			MethodInfo any = null;
			for (Type t = type; t != null && found == null; t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(Flags))
				{
					if (m.Name != name || m.IsGenericMethodDefinition)
						continue;
					int n = m.GetParameters().Length;
					if (n == argCount || (argCount < 0 && n == 0))
					{
						found = m;
						break;
					}
					if (any == null && (n == 0 || (n == 1 && argCount != 0)))
						any = m;
				}
			}
			if (found == null)
				found = any;
			_cache[key] = found;
			return found;
		}

		internal static bool Call(MonoBehaviour mb, string name)
		{
			return CallMessage(mb, name, null);
		}

		// Runs a message; an exception is logged and the frame goes on, as in Unity.
		internal static bool CallMessage(MonoBehaviour mb, string name, object arg)
		{
			MethodInfo m = FindMethod(mb.GetType(), name, arg == null ? 0 : 1);
			if (m == null)
				return false;
			try
			{
				m.Invoke(mb, m.GetParameters().Length == 0 ? null : new object[] { arg });
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException ?? e);
			}
			catch (Exception e)
			{
				Debug.LogException(e);
			}
			return true;
		}

		// A component on an active live object: Awake once, then OnEnable when enabled.
		internal static void Activate(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (ReferenceEquals(mb, null) || mb._destroyed || !mb._gameObject._live)
				return;
			if (!mb._awakened)
			{
				mb._awakened = true;
				mb._bornFrame = Player.BirthFrame();
				Call(mb, "Awake");
			}
			if (mb._enabled && !mb._destroyed && mb._gameObject.activeInHierarchy)
				Call(mb, "OnEnable");
		}

		internal static void Disable(Behaviour b)
		{
			MonoBehaviour mb = b as MonoBehaviour;
			if (ReferenceEquals(mb, null) || !mb._awakened)
				return;
			Call(mb, "OnDisable");
		}

		// The component leaves an active hierarchy (deactivated or destroyed).
		internal static void Deactivate(Component c, bool destroying)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (ReferenceEquals(mb, null) || mb._destroyed)
				return;
			if (mb._awakened && mb._enabled && mb._gameObject.activeInHierarchy)
				Call(mb, "OnDisable");
			if (destroying && mb._awakened)
				Call(mb, "OnDestroy");
		}

		internal static void ActiveChanged(GameObject go, bool nowActive)
		{
			if (!go._live)
				return;
			List<GameObject> list = new List<GameObject>();
			CollectActive(go, list);
			foreach (GameObject o in list)
			{
				foreach (Component c in o._components.ToArray())
				{
					if (nowActive)
					{
						if (!o._destroyed && o.activeInHierarchy)
							Activate(c);
					}
					else
					{
						MonoBehaviour mb = c as MonoBehaviour;
						if (ReferenceEquals(mb, null) || mb._destroyed)
							continue;
						if (mb._awakened && mb._enabled)
							Call(mb, "OnDisable");
					}
				}
			}
		}

		// The object and the descendants whose own activeSelf is on.
		private static void CollectActive(GameObject go, List<GameObject> list)
		{
			list.Add(go);
			foreach (Transform child in go.transform._children)
			{
				if (child._gameObject._activeSelf)
					CollectActive(child._gameObject, list);
			}
		}
	}
}
