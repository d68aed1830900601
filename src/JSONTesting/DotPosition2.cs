/*
 * A dot position with fractional x, y and length.
 */
using System;

namespace JSONTesting {
	[Serializable]
	public class DotPosition2 {
		public double			x;
		public double			y;
		public double			length;
	}
}
