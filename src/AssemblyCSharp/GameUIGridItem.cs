/*
 * Unity component storing integer x and y, allowed once per GameObject.
 */
using UnityEngine;

namespace AssemblyCSharp
{
	[DisallowMultipleComponent]
	public class GameUIGridItem : MonoBehaviour
	{
		public int x;

		public int y;
	}
}
