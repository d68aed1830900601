/*
 * Pairs an event id with its row index on the debug timeline, assigned in order of first
 * appearance.
 */
using System.Xml.XPath;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using Rewired;
using UnityEngine;


public class TimeEventType
{
	public TimeEventType(string eventName, int index)
	{
		this.eventName = eventName;
		this.index = index;
		return;
	}

	public string eventName = string.Empty;

	public int index;
}
