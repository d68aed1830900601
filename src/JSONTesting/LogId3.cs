/*
 * Log id for component instances; its timestamp and user id are untyped objects.
 */
using System;

namespace JSONTesting {
	[Serializable]
	public class LogId3 {
		public string	device_hash;
		public object	timestamp;
		public object	user_id;
		public int		session_index;
		public string	session_hash;
	}
}
