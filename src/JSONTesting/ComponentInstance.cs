/*
 * Pairs a component instance entry with its session log id.
 */
using System;

namespace JSONTesting {
	[Serializable]
	public class ComponentInstance {
		public Entry3	entry;
		public LogId3	log_id;
	}
}
