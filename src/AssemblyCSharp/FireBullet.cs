/*
 * Empty class whose only member is a parameterless constructor with no body.
 */
using UnityEngine;


namespace AssemblyCSharp
{
	public class FireBullet
	{
		public FireBullet ()
		{
		}
	}
}
