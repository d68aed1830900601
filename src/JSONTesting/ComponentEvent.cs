/*
 * Pairs one logged event entry with the log id of its session.
 */
using System;

namespace JSONTesting {
	[Serializable]
	public class ComponentEvent {
		public Entry	entry;
		public LogId	log_id;
	}
}
