// Stand-in for Unity's KeyCode (engine not included): the back key.
namespace UnityEngine
{
	public enum KeyCode
	{
		Escape = 27
	}
}
