/*
 * A frame position with an integer x and fractional y and length.
 */
using System;

namespace JSONTesting {
	[Serializable]
	public class DFramePosition2 {
		public int		x;
		public double	y;
		public double	length;
	}
}
