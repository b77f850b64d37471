// Stand-in for NGUI's UIAtlas (NGUI not included): no art, only the atlas a sprite names.
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
}
