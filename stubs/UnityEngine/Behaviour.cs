// Stand-in for Unity's Behaviour (engine not included).
namespace UnityEngine
{
	public class Behaviour : Component
	{
		internal bool _enabled = true;

		public bool enabled
		{
			get { return _enabled; }
			set
			{
				if (_enabled == value)
					return;
				_enabled = value;
				if (!ReferenceEquals(_gameObject, null) && _gameObject._live && !_destroyed && _gameObject.activeInHierarchy)
				{
					if (value)
						Lifecycle.Activate(this);
					else
						Lifecycle.Disable(this);
				}
			}
		}
	}
}
