// Stand-in for Unity's Transform (engine not included): parent and children; positions are plain values.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform _parent;
		internal readonly List<Transform> _children = new List<Transform>();

		public Vector3 localPosition = Vector3.zero;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		internal Transform()
		{
		}

		public Transform parent
		{
			get { return _parent; }
			set { SetParent(value, true); }
		}

		public int childCount { get { return _children.Count; } }

		public Vector3 position
		{
			get { return ReferenceEquals(_parent, null) ? localPosition : _parent.position + Vector3.Scale(_parent.lossyScale, localPosition); }
			set
			{
				if (ReferenceEquals(_parent, null))
					localPosition = value;
				else
				{
					Vector3 s = _parent.lossyScale;
					Vector3 d = value - _parent.position;
					localPosition = new Vector3(s.x != 0 ? d.x / s.x : 0, s.y != 0 ? d.y / s.y : 0, s.z != 0 ? d.z / s.z : 0);
				}
			}
		}

		public Vector3 lossyScale
		{
			get { return ReferenceEquals(_parent, null) ? localScale : Vector3.Scale(_parent.lossyScale, localScale); }
		}

		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (ReferenceEquals(p, _parent))
				return;
			GameObject go = _gameObject;
			bool before = go.activeInHierarchy;
			if (!ReferenceEquals(_parent, null))
				_parent._children.Remove(this);
			_parent = p;
			if (!ReferenceEquals(_parent, null))
				_parent._children.Add(this);
			bool after = go.activeInHierarchy;
			if (before != after)
				Lifecycle.ActiveChanged(go, after);
		}

		// Parents a fresh copy before its first activation (Instantiate with a parent).
		internal void SetParentSilently(Transform p)
		{
			_parent = p;
			p._children.Add(this);
		}

		// Finds a direct child by name, or a path "a/b" one level at a time; inactive children too.
		public Transform Find(string n)
		{
			if (n == null)
				return null;
			Transform t = this;
			foreach (string part in n.Split('/'))
			{
				if (part.Length == 0)
					continue;
				Transform found = null;
				foreach (Transform child in t._children)
				{
					if (child._gameObject.name == part)
					{
						found = child;
						break;
					}
				}
				if (ReferenceEquals(found, null))
					return null;
				t = found;
			}
			return t;
		}

		public Transform GetChild(int index)
		{
			return _children[index];
		}

		// Enumerates a snapshot of the children, so a loop may destroy or move them.
		public IEnumerator GetEnumerator()
		{
			return _children.ToArray().GetEnumerator();
		}
	}
}
