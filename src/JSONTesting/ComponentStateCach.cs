/*
 * Pairs a cached state entry with its session log id.
 */
using System;

namespace JSONTesting {
	[Serializable]
	public class ComponentStateCach {
		public Entry2	entry;
		public LogId2	log_id;
	}
}
