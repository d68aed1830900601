/*
 * A variant held as a list of equation terms plus a reference number.
 */
using System;
using System.Collections.Generic;

namespace JSONTesting {
	[Serializable]
	public class CurrentVariant2 {
		public List<Equation2>	equation;
		public int				referenceNumber;
	}
}
