/*
 * Holds a scripted briefing as an ordered list of entries. Each entry is a speaker name, a line of
 * dialogue or a keyword, tagged with one of three string type codes. Entries are appended in order
 * and read back through a cursor that starts before the first entry. NarrativeUI walks the cursor
 * forward with GetNext and uses only each entry's type and content.
 */
using System.Collections.Generic;
using UnityEngine;

public class MissionBriefing {
	public static List<MissionBriefing> group = new List<MissionBriefing>();

	public static string TYPE_CHARACTER_NAME = "0";
	public static string TYPE_DIALOGUE = "1";
	public static string TYPE_KEYWORD = "2";

	public List<MissionBriefingObject> list;
	/// <summary>
	/// -1 means before the first entry; reset and NarrativeUI.loadStory both set it back to -1.
	/// </summary>
	public int currentIndex = -1;

	public MissionBriefing () {
		list = new List<MissionBriefingObject> ();
	}

	public void reset () {
		currentIndex = -1;
	}

	public void AddCharacterName (string name) {
		MissionBriefingCharacterName m = new MissionBriefingCharacterName (name);
		list.Add (m);
	}

	public void AddKeyword (string keyword) {
		MissionBriefingKeyword m = new MissionBriefingKeyword (keyword);
		list.Add (m);
	}

	public void AddDialogue (string text) {
		MissionBriefingDialogue m = new MissionBriefingDialogue (text);
		list.Add (m);
	}

	/// <summary>
	/// Steps forward. Past the end, the cursor is clamped to the last entry and null is returned,
	/// so a later GetPrev steps back from the last entry. Example: with three entries, four calls
	/// return entries 0, 1 and 2, then null with currentIndex 2; GetPrev then returns entry 1. An
	/// empty list returns null and leaves the cursor at -1.
	/// </summary>
	public MissionBriefingObject GetNext () {
		currentIndex ++;
		if (currentIndex < list.Count) {
			return list [currentIndex];
		} else {
			currentIndex = list.Count - 1;
			return null;
		}
	}

	/// <summary>
	/// Never moves below entry 0. Before the first GetNext, with the cursor at -1, it returns null.
	/// </summary>
	public MissionBriefingObject GetPrev () {
		if (currentIndex > 0) {
			currentIndex--;
		}
		return currentIndex >= 0 ? list [currentIndex] : null;
	}
}

public class MissionBriefingObject {
	public string content = string.Empty;
	public string type = string.Empty;

	public MissionBriefingObject (string type) {
		this.type = type;
	}
}

public class MissionBriefingCharacterName : MissionBriefingObject {
	public string name;

	public MissionBriefingCharacterName (string name) : base (MissionBriefing.TYPE_CHARACTER_NAME) {
		this.name = name;
		this.content = name;
	}
}

public class MissionBriefingDialogue : MissionBriefingObject {
	public string text;

	public MissionBriefingDialogue (string text) : base (MissionBriefing.TYPE_DIALOGUE) {
		this.text = text;
		this.content = text;
	}
}

public class MissionBriefingKeyword : MissionBriefingObject {
	public MissionBriefingKeyword (string text) : base (MissionBriefing.TYPE_KEYWORD) {
		this.content = text;
	}
}
