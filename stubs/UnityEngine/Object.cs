// Stand-in for Unity's UnityEngine.Object (engine not included).

namespace UnityEngine
{
	public class Object
	{
		private string _name;
		internal bool _destroyed;

		public virtual string name
		{
			get { return _name; }
			set { _name = value; }
		}

		public override string ToString()
		{
			return name + " (" + GetType().Name + ")";
		}

		// A destroyed object equals null, as in Unity.
		internal static bool IsNull(Object o)
		{
			return ReferenceEquals(o, null) || o._destroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn)
				return an && bn;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			if (ReferenceEquals(other, null))
				return IsNull(this);
			return ReferenceEquals(this, other);
		}

		public override int GetHashCode()
		{
			return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
		}

		public static void Destroy(Object obj)
		{
			Destroy(obj, 0f);
		}

		public static void Destroy(Object obj, float t)
		{
			if (IsNull(obj))
				return;
			if (t > 0f)
			{
				Player.ScheduleDestroy(obj, Time.time + t);
				return;
			}
			DestroyNow(obj);
		}

		public static void DestroyImmediate(Object obj)
		{
			DestroyNow(obj);
		}

		internal static void DestroyNow(Object obj)
		{
			if (IsNull(obj))
				return;
			GameObject go = obj as GameObject;
			if (!ReferenceEquals(go, null))
			{
				go.DestroyHierarchy();
				return;
			}
			Transform tr = obj as Transform;
			if (!ReferenceEquals(tr, null))
			{
				Debug.LogError("Destroying the transform component is not allowed; destroying its game object.");
				tr.gameObject.DestroyHierarchy();
				return;
			}
			Component c = obj as Component;
			if (!ReferenceEquals(c, null))
			{
				c.gameObject.DestroyComponent(c);
				return;
			}
			obj._destroyed = true;
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Cloner.Clone(original, null, false);
		}
	}
}
