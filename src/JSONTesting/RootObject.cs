/*
 * Top-level shape of the JSON data that JsonUtility reads into.
 */
using System;

namespace JSONTesting {
	[Serializable]
	public class RootObject {
		public Data		data;
		public string	slug;
		public Variant	variant;
		public int		uid;
	}
}
