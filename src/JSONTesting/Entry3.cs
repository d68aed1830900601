/*
 * Component instance record with a type, a non-nullable index and a parent instance id.
 */
using System;

namespace JSONTesting {
	[Serializable]
	public class Entry3 {
		public string	component_instance_id;
		public string	component_type_id;
		public int		component_instance_index;
		public string	parent_component_instance_id;
	}
}
