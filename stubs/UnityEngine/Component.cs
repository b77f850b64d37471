// Stand-in for Unity's Component (engine not included).

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject _gameObject;

		public GameObject gameObject { get { return _gameObject; } }
		public Transform transform { get { return ReferenceEquals(_gameObject, null) ? null : _gameObject.transform; } }

		public override string name
		{
			get { return ReferenceEquals(_gameObject, null) ? base.name : _gameObject.name; }
			set { if (ReferenceEquals(_gameObject, null)) base.name = value; else _gameObject.name = value; }
		}

		/// <summary>
		/// With no game object these calls throw here; in Unity every component belongs to a game
		/// object.
		/// </summary>
		public T GetComponent<T>() { return _gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return _gameObject.GetComponentInChildren<T>(); }
		public T GetComponentInChildren<T>(bool includeInactive) { return _gameObject.GetComponentInChildren<T>(includeInactive); }
		public T[] GetComponentsInChildren<T>() { return _gameObject.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return _gameObject.GetComponentsInChildren<T>(includeInactive); }
		public T GetComponentInParent<T>() { return _gameObject.GetComponentInParent<T>(); }

	}
}
