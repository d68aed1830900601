/*
 * One history step that pairs an integer input with its output.
 */
using System;

namespace JSONTesting {
	[Serializable]
	public class History {
		public int		output;
		public int		input;
	}
}
