/*
 * A variant made of Equation3 terms and a reference number.
 */
using System;
using System.Collections.Generic;

namespace JSONTesting {
	[Serializable]
	public class Variant {
		public List<Equation3>	equation;
		public int				referenceNumber;
	}
}
