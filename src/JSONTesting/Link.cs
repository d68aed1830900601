/*
 * Event link: a type and id, a required start flag and a nullable end flag.
 */
using System;

namespace JSONTesting {
	[Serializable]
	public class Link {
		public bool		is_start;
		public string	link_type_id;
		public int		link_id;
		public bool?	is_end;
	}
}
