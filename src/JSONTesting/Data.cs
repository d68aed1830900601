/*
 * Top-level log record for one session: device and session identifiers, long start and end
 * timestamps, and lists of events, state caches and component instances.
 */
using System;
using System.Collections.Generic;

namespace JSONTesting {
	[Serializable]
	public class Data {
		public string					device_hash;
		public List<ComponentEvent>		componentEvents;
		public object					user_id;
		public long						timestamp_start;
		public string					session_hash;
		public long						timestamp_end;
		public string					state_snap_hash;
		public int						session_index;
		public List<ComponentStateCach>	componentStateCaches;
		public List<ComponentInstance>	componentInstances;
	}
}
