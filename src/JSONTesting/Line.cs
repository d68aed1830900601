/*
 * A line between two dots, given by their ids, with a string value.
 */
using System;

namespace JSONTesting {
	[Serializable]
	public class Line {
		public int		toDotID;
		public string	lineValue;
		public int		fromDotID;
	}
}
