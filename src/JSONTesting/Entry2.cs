/*
 * Cached state entry: a State2 snapshot with its component and snapshot ids.
 */
using System;

namespace JSONTesting {
	[Serializable]
	public class Entry2 {
		public State2	state;
		public string	component_type_id;
		public string	state_snap_hash;
		public string	component_instance_id;
	}
}
