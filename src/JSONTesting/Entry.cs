/*
 * Event entry that ties component instance, event and type ids to its Data2 payload and an
 * optional link.
 */
using System;

namespace JSONTesting {
	[Serializable]
	public class Entry {
		public Data2	data;
		public string	component_instance_id;
		public string	component_event_id;
		public string	component_type_id;
		public int?		component_instance_index;
		public Link		link;
	}
}
