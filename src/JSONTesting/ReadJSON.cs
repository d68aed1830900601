/*
 * Reads the text asset at a fixed path as JSON into a RootObject and collects its component
 * events, in file order, as EventObjects. Call Construct before reading startTime, endTime or
 * events.
 */
using System;
using System.Collections.Generic;
using System.Xml.XPath;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using Rewired;
using UnityEngine;

namespace JSONTesting
{
	using System;
	using System.Collections.Generic;
	[Serializable()]
	public class ReadJSON
	{
		public void Construct()
		{
			string text = Assets.getText("_data/text/data");
			JSONTesting.RootObject rootObject = JsonUtility.FromJson<JSONTesting.RootObject>(text);
			Debug.Log(rootObject.uid);
			bool startTimeSet = false;
			foreach (JSONTesting.ComponentEvent componentEvent in rootObject.data.componentEvents)
			{
				string component_event_id = componentEvent.entry.component_event_id;
				// Entries without a log id or with a zero timestamp are skipped. The first kept
				// entry sets startTime and each kept entry overwrites endTime, so endTime is the
				// last kept timestamp in file order, not necessarily the largest.
				if (componentEvent.log_id != null && componentEvent.log_id.timestamp != 0)
				{
					string timestamp = componentEvent.log_id.timestamp.ToString();
					Debug.Log(component_event_id + ":" + timestamp);
					if (!startTimeSet)
					{
						this.startTime = double.Parse(timestamp);
						startTimeSet = true;
					}
					this.endTime = double.Parse(timestamp);
					this.events.Add(new EventObject(endTime, component_event_id));
				}
			}
		}

		public double startTime;


		public double endTime;

		public List<EventObject> events = new List<EventObject>();
	}
}
