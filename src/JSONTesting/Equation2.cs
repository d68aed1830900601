/*
 * One equation term: an integer value and an operator string.
 */
using System;

namespace JSONTesting {
	[Serializable]
	public class Equation2 {
		public int		value;
		public string	@operator;
	}
}
