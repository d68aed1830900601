/*
 * Plays a MissionBriefing as a dialog box with a dark overlay, a panel at the bottom of the
 * screen, typed-out text and up to two speaker portraits, one per side. Open starts a fade-in and
 * schedules an automatic first advance. After that, each click or menu-enter either finishes the
 * line being typed or pulls the next dialogue line with nextText, which consumes speaker and
 * keyword entries on the way. When the briefing runs out, Close hides the portraits, records the
 * story as read and starts a fade-out, and update fires the finish callback when the fade ends. A
 * story must be loaded with loadStory or loadQuote before Open.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Object=UnityEngine.Object;
using Flixel;

public class NarrativeUI : FlxGroup {
	/// <summary>
	/// Horizontal gap in pixels between each portrait and its edge of the panel.
	/// </summary>
	float charactersEdgeOffset = 30;
	public static int NEXT_QUOTE_COUNTER = 0;
	MissionBriefing story;
	FlxSprite dialogBKG;
	FlxSprite dialogBlackOverlay;
	GameText dialogText;
	NarrativeCharacter leftCharacter;
	NarrativeCharacter rightCharacter;
	Dictionary<string, NarrativeCharacter> charactersFlxSpritesList;
	int storyIndex;
	/// <summary>
	/// Set by Open so the first interactive frame advances as if clicked, which starts the first
	/// dialogue line without input.
	/// </summary>
	bool forceNextTimeAfterDialogBKGShownFirstTime = false;
	/// <summary>
	/// Characters of the current line still waiting to be typed; empty means no typing is in
	/// progress.
	/// </summary>
	string targetText = string.Empty;
	bool isOpening = false;
	Action onStoryFinished;
	bool isMissionStartingAtEnd = false;
	/// <summary>
	/// Header put before each dialogue line: the translated speaker name and a colon, wrapped in
	/// markers and followed by a newline.
	/// </summary>
	string lastCharacterName = string.Empty;
	bool isClosing = false;
	/// <summary>
	/// Counts down by frame time. Each time it drops below zero, typeText moves a batch of
	/// characters and adds a thirtieth of a second back.
	/// </summary>
	float typingTextTimer = 0;
	bool startedMissionScene;
	/// <summary>
	/// Short delay after Open during which clicks and typing are ignored.
	/// </summary>
	float disabledInteractionTimer;

	public NarrativeUI() {
	}
	
	public void Construct() {
		Construct (0);
		scrollsWithCamera = false;
		scrollFactorY = scrollFactorX = 0;

		dialogBlackOverlay = FlxNew.Create<FlxSprite> ();
		dialogBlackOverlay.Construct (0, 0);
		dialogBlackOverlay.loadGraphic(Data.instance.SpriteNarrativeDarkOverlay);
		dialogBlackOverlay.scrollFactorY = dialogBlackOverlay.scrollFactorX = 0;
		dialogBlackOverlay._x = FlxG.center;
		dialogBlackOverlay._y = FlxG.center;

		dialogBKG = FlxNew.Create<FlxSprite>();
		dialogBKG.Construct (0, 0);
		dialogBKG.loadGraphic(Data.instance.SpriteNarrativeBKG);
		dialogBKG._x = FlxG.center;
		// The panel is anchored to the bottom edge of the screen.
		dialogBKG.y = FlxG.height - dialogBKG.height;

		dialogText = FlxNew.CreateText<GameText> ();
		dialogText.Construct (0, 0, 200, string.Empty, 26, "left", 0xFFFFFF, Data.FontBombard);
		// The text box sits inside the panel with a 100-pixel margin on each side and 10 pixels
		// below the panel's top.
		dialogText.width = dialogBKG.width - 200;
		dialogText.x = dialogBKG.x + 100;
		dialogText.y = dialogBKG.y + 10;

		Dictionary<string, Sprite> _list = new Dictionary<string, Sprite>();
		_list.Add ("STORY_CHARACTER_GENERAL_WAYNE_ASSISTANT", Data.instance.SpriteNarrativeCharAssistant);
		_list.Add ("STORY_CHARACTER_CEO_WILLIAMS", Data.instance.SpriteNarrativeCharCEOWilliams);
		_list.Add ("STORY_CHARACTER_GENERAL_WAYNE", Data.instance.SpriteNarrativeCharGeneralWayne);
		_list.Add ("STORY_CHARACTER_ADMIRAL_HAMMERHEAD", Data.instance.SpriteNarrativeCharHammerhead);
		_list.Add ("STORY_CHARACTER_HELGA_ZARKOFF", Data.instance.SpriteNarrativeCharHelga);
		_list.Add ("STORY_CHARACTER_JACK", Data.instance.SpriteNarrativeCharJack);
		_list.Add ("STORY_CHARACTER_OLAF_ZARKOFF", Data.instance.SpriteNarrativeCharOlaf);
		_list.Add ("STORY_CHARACTER_PILOT", Data.instance.SpriteNarrativeCharPilot);
		_list.Add ("STORY_CHARACTER_EMPEROR_XARTRAX", Data.instance.SpriteNarrativeCharXartax);
		_list.Add ("STORY_CHARACTER_GENERAL_ZHANG", Data.instance.SpriteNarrativeCharZhang);
		// These speakers have no portrait and are skipped below, so nextText treats their names as
		// unknown and hides a visible portrait instead of showing one.
		_list.Add ("STORY_CHARACTER_ANNOUNCER", null);
		_list.Add ("STORY_CHARACTER_AUDIENCE", null);

		charactersFlxSpritesList = new Dictionary<string, NarrativeCharacter> ();
		foreach(var i in _list.Keys) {
			var sprite = _list[i];
			if(sprite != null) {
				var character = FlxNew.Create<NarrativeCharacter>();
				character.Construct (sprite, i);
				charactersFlxSpritesList.Add (i, character);

				// Only some speakers get an emotional behavior set here; the rest are left unset.
				if(i == "STORY_CHARACTER_PILOT") {
					character.setEmotionalBehavior (4, 0.44f);
				}
				else if(i == "STORY_CHARACTER_HELGA_ZARKOFF") {
					character.setEmotionalBehavior (1, 0.3f);
				}
				else if(i == "STORY_CHARACTER_ADMIRAL_HAMMERHEAD") {
					character.setEmotionalBehavior (1, 0.5f);
				}
				else if(i == "STORY_CHARACTER_EMPEROR_XARTRAX") {
					character.setEmotionalBehavior (1, 1f);
				}
				else if(i == "STORY_CHARACTER_JACK") {
					character.setEmotionalBehavior (0, 6f);
				}
				else if(i == "STORY_CHARACTER_CEO_WILLIAMS") {
					character.setEmotionalBehavior (2, 0.8f);
				}
			}
		}
		// Only the panel and text are group members. The overlay and portraits are updated and
		// drawn by hand in draw so they can be layered around them.
		add (dialogBKG);
		add(dialogText);
	}

	/// <summary>
	/// Wraps a single quote in a two-entry briefing spoken by the pilot. storyIndex keeps its
	/// previous value, so Close records that value.
	/// </summary>
	public void loadQuote (string quote) {
		MissionBriefing mission = new MissionBriefing ();
		mission.AddCharacterName ("STORY_CHARACTER_PILOT");
		mission.AddDialogue (quote);
		story = mission;
	}

	public void loadStory (MissionBriefing story, int storyIndex) {
		this.story = story;
		// Rewinding the cursor lets the same briefing be replayed from its first entry.
		story.currentIndex = -1;
		this.storyIndex = storyIndex;
	}

	public void Open (Action onStoryFinished, bool isMissionStartingAtEnd) {
		this.onStoryFinished = onStoryFinished;
		this.isMissionStartingAtEnd = isMissionStartingAtEnd;
		Reset ();
		// Registers the dialog in the state's exclusivity list; update removes it again when
		// closing completes.
		FlxG.state.addToActiveExclusivityList (this);
		exists = true;
		// Overlay and panel start invisible; update raises their alpha while isOpening is set.
		dialogBlackOverlay.alpha = dialogBKG.alpha = 0;
		isOpening = true;
		isClosing = false;
		startedMissionScene = false;
		forceNextTimeAfterDialogBKGShownFirstTime = true;
		SoundManager.PlayConnection ("dialogue", false);

		// About a tenth of a second passes before the forced first advance or any input is
		// handled.
		disabledInteractionTimer = 0.1f;
	}

	public void Close () {
		// Only starts the fade-out; update finishes closing and calls onStoryFinished.
		isClosing = true;
		isOpening = false;
		if (leftCharacter != null) {
			leftCharacter.Hide ();
		}
		
		if (rightCharacter != null) {
			rightCharacter.Hide ();
		}

		dialogText.text = string.Empty;
		// Marks this story as read in the save data, under a key built from storyIndex.
		saveData.save (SaveData.STORY_READ + storyIndex, 1);
	}

	/// <summary>
	/// Clears the portraits and text but leaves the briefing cursor untouched.
	/// </summary>
	public void Reset () {
		leftCharacter = null;
		rightCharacter = null;
		targetText = string.Empty;
		dialogText.text = string.Empty;
		lastCharacterName = string.Empty;
	}

	/// <summary>
	/// Advances the briefing until it reaches a dialogue line. Speaker and keyword entries call
	/// nextText again at once, so one call consumes any run of them plus the dialogue line that
	/// follows. When GetNext returns null, the dialog closes.
	/// </summary>
	void nextText () {
		MissionBriefingObject story = this.story.GetNext ();
		if (story == null) {
			Close ();
		}
		else if (story.type == MissionBriefing.TYPE_CHARACTER_NAME) {
			lastCharacterName = Const.MARKER_DIALOG_NAME_TEXT + TXT.Get(story.content) + ":" + Const.MARKER_COLOR_END + "\n";
			bool isComplete = false;
			if (charactersFlxSpritesList.ContainsKey (story.content)) {
				// A speaker goes on the left if that slot is empty, already faded out, or holds
				// the same speaker; otherwise it goes on the right. Example: A then B puts A left
				// and B right. A again keeps the left slot with a new pose. A third speaker C then
				// replaces whoever is on the right.
				if(leftCharacter == null || leftCharacter.alpha < 0.01f || leftCharacter.identifier == story.content) {
					if(leftCharacter != null && leftCharacter.identifier == story.content) {
						leftCharacter.changePose();
					}
					leftCharacter = charactersFlxSpritesList[story.content];
					isComplete = leftCharacter.Show();
					leftCharacter.setActive(true);
				
					if(rightCharacter != null) {
						// Only the speaker just shown is active; the other portrait is set
						// inactive.
						rightCharacter.setActive(false);
					}
				}
				else {
					if(rightCharacter != null && rightCharacter.identifier == story.content) {
						rightCharacter.changePose();
					}
					rightCharacter = charactersFlxSpritesList[story.content];
					isComplete = rightCharacter.Show();
					rightCharacter.setActive(true);
					
					if(leftCharacter != null) {
						leftCharacter.setActive(false);
					}
				}
			} else if(rightCharacter != null && rightCharacter.alpha > 0.02f) {
				isComplete = rightCharacter.Hide ();
			} else if(leftCharacter != null && leftCharacter.alpha > 0.02f) {
				isComplete = leftCharacter.Hide ();
			} else {
				isComplete = true;
			}
			nextText ();
		} else if (story.type == MissionBriefing.TYPE_KEYWORD) {
			// These keywords drop the reference without calling Hide, so the portrait simply stops
			// being drawn.
			if (story.content == "#hide_left") {
				leftCharacter = null;
			}
			else if (story.content == "#hide_right") {
				rightCharacter = null;
			}
			nextText ();
		} else if (story.type == MissionBriefing.TYPE_DIALOGUE) {
			//nao esta sendo usado mais o character around, entao o text sempre comeca em 0
			dialogText.text = lastCharacterName;
			// Resetting the timer to zero lets the body start typing on the next typeText call.
			targetText = TXT.Get(story.content);
			typingTextTimer = 0;
		}
	}

	/// <summary>
	/// Moves characters from targetText to the end of dialogText. On each tick it moves a batch
	/// whose size is rounded from scaleclamp of the current text length, and that length includes
	/// the speaker header. With forceComplete, the loop runs until targetText is empty, so the
	/// whole line appears at once and no typing sound plays.
	/// </summary>
	private void typeText (bool forceComplete = false) {
		if(targetText.Length < 1) {
			return;
		}
		typingTextTimer -= timeElapsed;
		if(typingTextTimer < 0 || forceComplete) {
			int charNumber = UMath.round (scaleclamp (dialogText.text.Length, 10, 50, 6, 3));
			while(charNumber > 0 || forceComplete) {
				// While characters remain, a '|' wrapped in the name markers stays at the end of
				// the text. It is stripped before each new character and not added back after the
				// last one.
				dialogText.text = dialogText.text.Replace (Const.MARKER_DIALOG_NAME_TEXT + "|" + Const.MARKER_COLOR_END, string.Empty);
				char c = targetText.charAt (0);
				targetText = targetText.Substring (1);
				dialogText.text += c;
				if (targetText != string.Empty) {
					dialogText.text += Const.MARKER_DIALOG_NAME_TEXT + "|" + Const.MARKER_COLOR_END;
				}
				charNumber--;
				if (targetText == string.Empty) {
					SFX.DialogueTypingFinished();
					break;
				}
			}
			// Adding to the timer instead of setting it keeps the average at one batch per
			// thirtieth of a second, even when frames are longer.
			typingTextTimer += 0.033333335f;
			if(!forceComplete) {
				SFX.DialogTyping();
			}
		}
	}

	public override void update () {
		if (isOpening) {
			// The fade-in gains 8 alpha per second. At 60 frames per second that is about 0.133 a
			// frame, so alpha reaches 1 after 8 frames.
			float aux = 8 * timeElapsed;
			dialogBKG.alpha += aux;
			dialogBlackOverlay.alpha = dialogBKG.alpha;

			if (dialogBKG.alpha >= 0.99f) {
				dialogBlackOverlay.alpha = dialogBKG.alpha = 1f;
				isOpening = false;
			}
		} else if (isClosing) {
			// The fade-out loses 1 alpha per second, so a full close takes about a second.
			float aux = timeElapsed;
			dialogBKG.alpha -= aux;
			dialogBlackOverlay.alpha = dialogBKG.alpha;
			// A normal close waits until alpha is nearly zero. When a mission starts at the end,
			// the callback fires as soon as alpha drops below 0.99. startedMissionScene makes it
			// run only once, exists stays true and the fade continues.
			if(dialogBKG.alpha < 0.01f || (isMissionStartingAtEnd && dialogBKG.alpha < 0.99f)) {
				if(!isMissionStartingAtEnd) {
					dialogBlackOverlay.alpha = dialogBKG.alpha = 0f;
					isClosing = false;
					exists = false;
					FlxG.state.removeFromActiveExclusivityList (this);
					if(onStoryFinished != null) {
						onStoryFinished ();
					}
				}
				//this is when its mission start, nao voltar pro planet!
				else if(!startedMissionScene) {
					startedMissionScene = true;
					FlxG.state.removeFromActiveExclusivityList (this);
					if(onStoryFinished != null) {
						onStoryFinished ();
					}
				}
			}
		}

		disabledInteractionTimer -= timeElapsed;

		// Input is ignored while closing and until the delay set by Open has run out.
		if (!isClosing && disabledInteractionTimer < 0) {
			PlayerCursor.instance.isOverlapingButton = true;

			// A click while a line is still typing completes it; the next click moves on to the
			// next entry.
			if (FlxG.mouse.justPressed || Controls.MENU_ENTER || forceNextTimeAfterDialogBKGShownFirstTime) {
				forceNextTimeAfterDialogBKGShownFirstTime = false;
				SFX.DialogNext();
				bool wasTyping = targetText != string.Empty;
				if (wasTyping) {
					typeText (true);
				}

				// Any portrait animation in progress jumps to its end. A portrait that has faded
				// out is dropped, so the next speaker can take its slot.
				if (leftCharacter != null) {
					leftCharacter.forceAnimationFinish ();
					if (leftCharacter.alpha < 0.01f) {
						leftCharacter = null;
					}
				}

				if (rightCharacter != null) {
					rightCharacter.forceAnimationFinish ();
					if (rightCharacter.alpha < 0.01f) {
						rightCharacter = null;
					}
				}

				if (!wasTyping) {
					nextText();
				}
			}

			// Typing also runs on the frame a line starts, because nextText set the timer to zero.
			typeText ();
		}
		
		base.update ();
	}

	public override void draw () {
		// The overlay is not a group member, so it is updated and drawn here, first, beneath
		// everything else.
		dialogBlackOverlay.update ();
		dialogBlackOverlay.draw ();

		if(leftCharacter != null) {
			leftCharacter.setFacingRight();
			leftCharacter.x = dialogBKG.x + charactersEdgeOffset;
			// Portraits stand on the panel and overlap it by 15 pixels. They are drawn before
			// base.draw, so the panel covers their lower edge.
			leftCharacter.y = dialogBKG.y - leftCharacter.height + 15;
			// Portraits animate talking only once the panel's alpha is above 0.9.
			leftCharacter.talkingEnabled = dialogBKG.alpha > 0.9f;
			leftCharacter.update();
			leftCharacter.draw();
		}
		if(rightCharacter != null) {
			// The right portrait mirrors the left: it is right-aligned inside the panel with the
			// same edge offset and faces left.
			rightCharacter.x = dialogBKG.x + dialogBKG.width - rightCharacter.width - charactersEdgeOffset;
			rightCharacter.y = dialogBKG.y - rightCharacter.height + 15;
			rightCharacter.setFacingLeft();
			rightCharacter.talkingEnabled = dialogBKG.alpha > 0.9f;
			rightCharacter.update();
			rightCharacter.draw();
		}

		base.draw ();
	}
}
