// Stand-in for Unity's Collider, BoxCollider and RaycastHit (engine not included): no physics.
namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider
	{
	}

	public struct RaycastHit
	{
		public Collider collider { get; set; }
	}
}
