/*
 * Session log id with an integer timestamp and an integer user id.
 */
using System;

namespace JSONTesting {
	[Serializable]
	public class LogId {
		public string	device_hash;
		public int		timestamp;
		public int		user_id;
		public int		session_index;
		public string	session_hash;
	}
}
