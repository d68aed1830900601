/*
 * One dot: a numeric id, a string value and its position.
 */
using System;

namespace JSONTesting {
	[Serializable]
	public class Dot2 {
		public int			dotID;
		public string		dotValue;
		public DotPosition2	dotPosition;
	}
}
