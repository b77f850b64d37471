// Stand-in for Unity's GameObject (engine not included).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> _components = new List<Component>();
		internal bool _activeSelf = true;
		// A template (a loaded prefab) is never live: no Awake, Start or Update until instantiated.
		internal bool _live;
		private Transform _transform;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name) : this(name, !Resources._loadingTemplate)
		{
		}

		internal GameObject(string name, bool live)
		{
			base.name = name;
			_live = live;
			_transform = new Transform();
			_transform._gameObject = this;
			_components.Add(_transform);
			if (_live)
				Player.Register(this);
		}

		public Transform transform { get { return _transform; } }
		public GameObject gameObject { get { return this; } }
		public string tag { get; set; } = "Untagged";
		public int layer { get; set; }

		public bool activeSelf { get { return _activeSelf; } }

		public bool activeInHierarchy
		{
			get
			{
				if (_destroyed)
					return false;
				for (Transform t = _transform; !ReferenceEquals(t, null); t = t._parent)
				{
					if (!t._gameObject._activeSelf)
						return false;
				}
				return true;
			}
		}

		public bool CompareTag(string t)
		{
			return tag == t;
		}

		public void SetActive(bool value)
		{
			if (_destroyed || _activeSelf == value)
				return;
			bool before = activeInHierarchy;
			_activeSelf = value;
			bool after = activeInHierarchy;
			if (before != after)
				Lifecycle.ActiveChanged(this, after);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type componentType)
		{
			// Asking for a Transform hands back the existing one here, whereas Unity refuses a
			// second Transform, logs an error and returns null.
			if (componentType == typeof(Transform))
				return _transform;
			Component c = CreateComponent(componentType);
			if (_live && activeInHierarchy)
				Lifecycle.Activate(c);
			return c;
		}

		// Adds a component without any message (prefab loading and Instantiate).
		internal Component CreateComponent(Type componentType)
		{
			Component c = (Component)Activator.CreateInstance(componentType, true);
			c._gameObject = this;
			_components.Add(c);
			return c;
		}

		internal void DestroyComponent(Component c)
		{
			if (c._destroyed)
				return;
			Lifecycle.Deactivate(c, true);
			_components.Remove(c);
			c._destroyed = true;
			Player.Forget(c);
		}

		internal void DestroyHierarchy()
		{
			if (_destroyed)
				return;
			List<GameObject> all = new List<GameObject>();
			Collect(this, all);
			foreach (GameObject go in all)
			{
				foreach (Component c in go._components.ToArray())
					Lifecycle.Deactivate(c, true);
			}
			if (!ReferenceEquals(_transform._parent, null))
				_transform._parent._children.Remove(_transform);
			_transform._parent = null;
			foreach (GameObject go in all)
			{
				go._destroyed = true;
				foreach (Component c in go._components)
				{
					c._destroyed = true;
					Player.Forget(c);
				}
				Player.Unregister(go);
			}
		}

		internal static void Collect(GameObject go, List<GameObject> list)
		{
			list.Add(go);
			foreach (Transform child in go._transform._children)
				Collect(child._gameObject, list);
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in _components)
			{
				if (type.IsInstanceOfType(c))
					return c;
			}
			return null;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in _components)
			{
				if (c is T)
					return (T)(object)c;
			}
			return default(T);
		}

		public T GetComponentInChildren<T>()
		{
			return GetComponentInChildren<T>(false);
		}

		public T GetComponentInChildren<T>(bool includeInactive)
		{
			T[] all = GetComponentsInChildren<T>(includeInactive);
			return all.Length > 0 ? all[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>()
		{
			return GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<Component> list = new List<Component>();
			GatherInChildren(this, typeof(T), includeInactive, list);
			T[] result = new T[list.Count];
			for (int i = 0; i < list.Count; i++)
				result[i] = (T)(object)list[i];
			return result;
		}

		private static void GatherInChildren(GameObject go, Type type, bool includeInactive, List<Component> list)
		{
			if (!includeInactive && !go.activeInHierarchy)
				return;
			foreach (Component c in go._components)
			{
				if (type.IsInstanceOfType(c))
					list.Add(c);
			}
			foreach (Transform child in go._transform._children)
				GatherInChildren(child._gameObject, type, includeInactive, list);
		}

		public T GetComponentInParent<T>()
		{
			return GetComponentInParent<T>(false);
		}

		public T GetComponentInParent<T>(bool includeInactive)
		{
			for (Transform t = _transform; !ReferenceEquals(t, null); t = t._parent)
			{
				if (!includeInactive && !t._gameObject.activeInHierarchy)
					continue;
				T c = t._gameObject.GetComponent<T>();
				if (c != null)
					return c;
			}
			return default(T);
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			SendMessage(methodName, null, options);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			if (!activeInHierarchy)
				return;
			bool received = false;
			foreach (Component c in _components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (ReferenceEquals(mb, null) || mb._destroyed)
					continue;
				if (Lifecycle.CallMessage(mb, methodName, value))
					received = true;
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		/// <summary>
		/// The options argument is ignored: every call passes DontRequireReceiver, so nothing is
		/// logged when no component takes the message, whereas Unity logs an error for
		/// RequireReceiver.
		/// </summary>
		public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			foreach (Transform child in _transform._children.ToArray())
				child._gameObject.BroadcastMessage(methodName, parameter, SendMessageOptions.DontRequireReceiver);
			SendMessage(methodName, parameter, SendMessageOptions.DontRequireReceiver);
		}

		// Finds an active live object by name, or by a path "Root/Child".
		public static GameObject Find(string name)
		{
			if (string.IsNullOrEmpty(name))
				return null;
			// Leading slashes are dropped, so "/Name" also matches a child named Name; in Unity a
			// leading slash limits the search to root objects.
			string path = name.TrimStart('/');
			int slash = path.IndexOf('/');
			foreach (GameObject go in Player.LiveObjects())
			{
				if (!go.activeInHierarchy)
					continue;
				if (slash < 0)
				{
					if (go.name == path)
						return go;
				}
				else if (ReferenceEquals(go._transform._parent, null) && go.name == path.Substring(0, slash))
				{
					Transform t = go._transform.Find(path.Substring(slash + 1));
					if (!ReferenceEquals(t, null) && t._gameObject.activeInHierarchy)
						return t._gameObject;
				}
			}
			return null;
		}
	}

	public enum SendMessageOptions
	{
		RequireReceiver = 0,
		DontRequireReceiver = 1
	}
}
