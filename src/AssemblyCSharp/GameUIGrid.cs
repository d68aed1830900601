/*
 * Unity component holding one cell size, allowed once per GameObject.
 */
using UnityEngine;

namespace AssemblyCSharp
{
	[DisallowMultipleComponent]
	public class GameUIGrid : MonoBehaviour
	{
		public Vector2 cellSize;
	}
}
