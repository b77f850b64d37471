// Stand-in for Unity's UnityEngine.UI assembly (engine not included): one type so that `using UnityEngine.UI;` compiles.
namespace UnityEngine.UI
{
	public static class LayoutUtility
	{
	}
}
