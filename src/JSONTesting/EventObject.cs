/*
 * Holds one timeline event: its timestamp and the id of the component event it came from.
 */
using System.Xml.XPath;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using Rewired;
using UnityEngine;

namespace JSONTesting
{
	public class EventObject
	{
		public EventObject(double time, string eventID)
		{
			this.time = time;
			this.eventID = eventID;
			return;
		}

		public double time;

		public string eventID = string.Empty;
	}
}
