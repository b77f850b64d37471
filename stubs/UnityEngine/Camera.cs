// Stand-in for Unity's Camera (engine not included): no rendering; Camera.main is made on first use when the scene has none.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0f);
		public float depth;

		public static Camera main
		{
			get
			{
				Camera any = null;
				foreach (GameObject go in Player.LiveObjects())
				{
					if (!go.activeInHierarchy)
						continue;
					Camera c = go.GetComponent<Camera>();
					if (c == null || !c.enabled)
						continue;
					if (go.CompareTag("MainCamera"))
						return c;
					if (any == null)
						any = c;
				}
				if (any != null)
					return any;
				GameObject made = new GameObject("Main Camera");
				made.tag = "MainCamera";
				return made.AddComponent<Camera>();
			}
		}
	}
}
