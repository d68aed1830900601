// Stand-in for the 2DxFX package's clipping effect (_2dxFX_Clipping): the share of the sprite clipped from the right.
using UnityEngine;

public class _2dxFX_Clipping : MonoBehaviour
{
	public float _ClipRight;
}
