/*
 * Builds a debug timeline from the JSON event data. It adds a white backdrop stretched 5000-fold,
 * one label row per distinct event id, and a black dot for each event placed horizontally by its
 * time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.XPath;
using System.IO;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using Rewired;
using UnityEngine;


public class Testing : FlxGroup
{
	public void Construct()
	{
		Construct(0);
		scrollFactorX = (scrollFactorY = 0f);
		FlxSprite flxSprite = FlxNew.Create<FlxSprite>(false);
		flxSprite.Construct(0f, 0f, null, false);
		flxSprite.loadGraphic(Data.instance.SpriteDotffffff, false, false, 0, 0);
		add(flxSprite);
		flxSprite.scaleX = 5000f;
		flxSprite.scaleY = 5000f;
		JSONTesting.ReadJSON readJSON = new JSONTesting.ReadJSON();
		readJSON.Construct();
		double startTime = readJSON.startTime;
		double endTime = readJSON.endTime;
		// A new id takes the next row index in order of first appearance, so the first id is row 0
		// at y 0 and the second is row 1 at y 30.
		for (int i = 0; i < readJSON.events.Count; i++)
		{
			JSONTesting.EventObject eventObject = readJSON.events[i];
			if (!PH.isInArray<string>(eventObject.eventID, this.eventNames))
			{
				this.eventTypes.Add(new TimeEventType(eventObject.eventID, this.eventTypes.Count));
				this.eventNames.Add(eventObject.eventID);
				TimelineEventText timelineEventText = FlxNew.CreateText<TimelineEventText>(false);
				timelineEventText.Construct(eventObject.eventID);
				add(timelineEventText);
				timelineEventText.y = getVerticalPositionByEventType(eventObject.eventID);
			}
			TimelineDotSprite timelineDotSprite = FlxNew.Create<TimelineDotSprite>(false);
			timelineDotSprite.Construct();
			add(timelineDotSprite);
			// scaleclamp maps the event time from the startTime to endTime range onto 0 to 8
			// screen widths, and 50 pixels are added.
			timelineDotSprite.x = 50f + scaleclamp((float)(eventObject.time - startTime), 0f, (float)(endTime - startTime), 0f, FlxG.width * 8f);
			timelineDotSprite.y = getVerticalPositionByEventType(eventObject.eventID);
		}

		return;
	}

	/// <summary>
	/// Returns the row of the event's own type. Rows are spaced 30 pixels apart.
	/// </summary>
	public float getVerticalPositionByEventType(string eventID)
	{
		// The id must already be registered. eventNames and eventTypes are appended together, so
		// their indexes stay aligned.
		return eventTypes[eventNames.IndexOf(eventID)].index*30;
	}

	private List<TimeEventType> eventTypes = new List<TimeEventType>();

	private List<string> eventNames = new List<string>();
}
