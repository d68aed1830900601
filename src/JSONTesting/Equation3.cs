/*
 * Equation term used by Variant: an integer value and an operator string.
 */
using System;

namespace JSONTesting {
	[Serializable]
	public class Equation3 {
		public int		value;
		public string	@operator;
	}
}
