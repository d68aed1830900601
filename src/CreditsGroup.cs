/*
 * Builds a vertically scrolling credits list and moves it each frame from mouse drag, keyboard
 * input and a constant forward drift. Construct lays the entries out top to bottom by advancing
 * currentPosition through createGroupTitle, createPerson and createJobDescription, then uses the
 * final value to fix maxPosition and adds a two-sprite slide bar. Each update turns input into
 * targetPosition, clamps it to startPosition..maxPosition and copies it to currentPosition. Only
 * when that value has changed does it shift every stored text by one shared offset, while the
 * slide bar handle is repositioned on every update. Passing the end sets reachedEnd and jumps back
 * to the start, and Open restores scroll position and velocity before the group is shown.
 */
using System.Collections.Generic;
using Flixel;

public class CreditsGroup : MenuGroup
{
	/// <summary>
	/// Whether the pointer is holding a drag; scrollCredits switches between the two values.
	/// </summary>
	public enum DragState
	{
		NONE,
		PRESSED
	}

	/// <summary>
	/// Set by update when the scroll passes maxPosition; nothing in this class clears it, and Open
	/// does not reset it.
	/// </summary>
	public bool reachedEnd;

	/// <summary>
	/// Layout y of the first entry and the lowest allowed scroll position, taken from the initial
	/// cursor value of 580.
	/// </summary>
	protected float startPosition;

	/// <summary>
	/// Upper scroll bound, computed in Construct from where the layout ended.
	/// </summary>
	protected float maxPosition;

	/// <summary>
	/// Last position applied to the texts, so update can skip the per-text loop when nothing moved.
	/// </summary>
	protected float lastPosition;

	/// <summary>
	/// Serves as the layout cursor during Construct and as the live scroll position afterwards.
	/// </summary>
	protected float currentPosition = 580f;

	protected uint descriptionColor = 16777215u;

	protected uint nameColor = 16697881u;

	protected uint nameHoverColor = 16697881u;

	private FlxSprite slideBarBKG;

	private FlxSprite slideBarHandle;

	/// <summary>
	/// Input writes here; update clamps it and copies it into currentPosition.
	/// </summary>
	private float targetPosition;

	/// <summary>
	/// Every text created by the create methods, so their offsetY can be reset and shifted
	/// together.
	/// </summary>
	private List<GameText> texts = new List<GameText>();

	public DragState state;

	private float startX;

	private float startY;

	private bool inited;

	/// <summary>
	/// Frame width passed to each text's Construct.
	/// </summary>
	private float creditsWidth = 380f;

	/// <summary>
	/// Scroll speed carried between frames; in the NONE state update subtracts 60 * lastVelocity *
	/// timeElapsed from targetPosition, so a negative value scrolls forward.
	/// </summary>
	private float lastVelocity;

	/// <summary>
	/// Sign applied to mouse drag deltas; at -1, moving the pointer up by 10 pixels raises
	/// targetPosition by 10.
	/// </summary>
	public float dragDirection = -1f;

	public void Construct(int pn, bool isInGame)
	{
		// The base receives the rounded starting cursor, 580.
		base.Construct(UMath.round(currentPosition), isInGame);
		// Saved before layout, because the create calls below advance currentPosition and this
		// must stay the top bound.
		startPosition = currentPosition;
		// Entries are appended in call order, each call reading and advancing currentPosition, so
		// reordering these calls reorders the list on screen.
		createGroupTitle(TXT.Get(TXT.CREDITS_GAME_BY));
		createJobDescription("Sytenix");
		createJobDescription("PrisaLin");
		createPerson("Aaron Morrow");
		createJobDescription(TXT.Get(TXT.CREDITS_DIRECTION));
		createJobDescription(TXT.Get(TXT.CREDITS_GAME_DESIGN));
		createJobDescription(TXT.Get(TXT.CREDITS_GAMEPLAY_PROGRAMMING));
		createJobDescription(TXT.Get(TXT.CREDITS_ENGINE_UI));
		createJobDescription(TXT.Get(TXT.CREDITS_LEVEL_DESIGN));
		createPerson("Ben Carter");
		createJobDescription(TXT.Get(TXT.CREDITS_PRODUCTION));
		createPerson("Chris Dalton");
		createJobDescription(TXT.Get(TXT.CREDITS_ART_DIRECTION));
		createJobDescription(TXT.Get(TXT.CREDITS_NARRATIVE));
		createPerson("Dana Ellis");
		createJobDescription(TXT.Get(TXT.CREDITS_UI_ANIMATION));
		createJobDescription(TXT.Get(TXT.CREDITS_UI_REDESIGN));
		createJobDescription(TXT.Get(TXT.CREDITS_GAME_DESIGN_FEEDBACK));
		createPerson("Erin Foster");
		createJobDescription(TXT.Get(TXT.CREDITS_ORIGINAL_FLASH_ART));
		createPerson("Frank Gibson");
		createJobDescription(TXT.Get(TXT.CREDITS_GAMEPAD_IMPLEMENTATION));
		createJobDescription(TXT.Get(TXT.CREDITS_UNITY_UI));
		createJobDescription(TXT.Get(TXT.CREDITS_RESPONSIVE_RESOLUTION));
		createJobDescription(TXT.Get(TXT.CREDITS_STEAMWORKS_API));
		createPerson(TXT.Get(TXT.CREDITS_PRISALIN_TEAM));
		createJobDescription("Grace Hall");
		createJobDescription("Henry Irwin");
		createJobDescription("Iris Jensen");
		createJobDescription("Jack Keller");
		createJobDescription("Kate Lawson");
		createJobDescription("Leo Mason");
		createJobDescription("Mia Norton");
		createJobDescription("Noah Owens");
		createJobDescription("Chris Dalton");
		createJobDescription("Olivia Parker");
		createJobDescription("Paula Quinn");
		createJobDescription("Rachel Stone");
		createJobDescription("Ben Carter");
		createJobDescription("Sam Turner");
		createJobDescription("Tom Underwood");
		createJobDescription("Uma Vance");
		createJobDescription("Vera Walsh");
		createJobDescription("Will Young");
		createJobDescription("Zoe Adams");
		createJobDescription("Arthur Brooks");
		createJobDescription("Bella Cross");
		createPerson("Will Young");
		createJobDescription(TXT.Get(TXT.CREDITS_LEAD_ANIMATION_LEAD));
		createPerson("Kate Lawson");
		createJobDescription(TXT.Get(TXT.CREDITS_LEAD_ARTIST));
		createPerson("Leo Mason");
		createJobDescription(TXT.Get(TXT.CREDITS_SOUNDTRACK));
		createJobDescription(TXT.Get(TXT.CREDITS_SOUND_EFFECTS));
		createPerson("Zoe Adams");
		createJobDescription(TXT.Get(TXT.CREDITS_ADDITIONAL_ART));
		createPerson(TXT.Get(TXT.CREDITS_ANIMATORS));
		createJobDescription("Sam Turner");
		createJobDescription("Noah Owens");
		createJobDescription("Mia Norton");
		createJobDescription("Tom Underwood");
		createPerson("Clara Dunn");
		createJobDescription(TXT.Get(TXT.CREDITS_MUSIC_BOSS));
		createJobDescription(TXT.Get(TXT.CREDITS_MUSIC_TITLE_SCREEN));
		createPerson(TXT.Get(TXT.CREDITS_VOICES));
		createJobDescription("Derek Evans");
		createGroupTitle(TXT.Get(TXT.CREDITS_POWERED_BY));
		createPerson(TXT.Get(TXT.CREDITS_UNITY_ENGINE));
		createPerson("HaxeFlixel");
		createGroupTitle(TXT.Get(TXT.CREDITS_INSPIRED_BY));
		createPerson("Eli Fraser");
		createJobDescription("Coptra");
		createPerson("Metal Slug " + TXT.Get(TXT.CREDITS_SERIES));
		createPerson("Geometry Wars 2");
		createPerson("Resogun");
		createGroupTitle(TXT.Get(TXT.CREDITS_SPECIAL_THANKS));
		createPerson("HaxeFlixel " + TXT.Get(TXT.CREDITS_COMMUNITY));
		createJobDescription(TXT.Get(TXT.CREDITS_BEST_FRAMEWORK));
		createPerson("UNITY " + TXT.Get(TXT.CREDITS_COMMUNITY));
		createJobDescription(TXT.Get(TXT.CREDITS_FOR_PROGRAMMING_SUPPORT));
		createPerson("Fiona Grant");
		createJobDescription(TXT.Get(TXT.CREDITS_ADDITIONAL_ART));
		createPerson("George Hunt");
		createJobDescription(TXT.Get(TXT.CREDITS_NARRATIVE));
		createPerson("Hannah Irving");
		createJobDescription(TXT.Get(TXT.CREDITS_NARRATIVE));
		createPerson("Ian Jordan");
		createJobDescription(TXT.Get(TXT.CREDITS_NARRATIVE));
		createPerson("Julia Knight");
		createJobDescription(TXT.Get(TXT.CREDITS_PROGRAMMING_TIPS));
		createPerson("Kevin Lane");
		createJobDescription(TXT.Get(TXT.CREDITS_ART_DIRECTION_TIPS));
		createPerson("Laura Miles");
		createJobDescription(TXT.Get(TXT.CREDITS_SANDMAN));
		createPerson("Nathan Oakes");
		createJobDescription(TXT.Get(TXT.CREDITS_GOV_FUNDING_ADVISOR));
		createPerson("Shmups " + TXT.Get(TXT.CREDITS_FORUMS));
		createJobDescription(TXT.Get(TXT.CREDITS_INSPIRATION));
		createPerson("Armor Games");
		createJobDescription(TXT.Get(TXT.CREDITS_FUND_START));
		createPerson("Newgrounds");
		createJobDescription(TXT.Get(TXT.CREDITS_AWESOME_COMMUNITY));
		createPerson("Reboot.hr");
		createJobDescription(TXT.Get(TXT.CREDITS_INSPIRATION));
		createPerson("Oscar Price");
		createPerson("Quentin Rhodes");
		createPerson("Ruby Sutton");
		createPerson("Simon Tate");
		createPerson("Tessa Upton");
		createPerson("Ulrich Vale");
		createPerson("Victor Webb");
		createPerson("Wendy Xavier");
		createPerson("Yara Yates");
		createPerson("Zack Abbott");
		createPerson("Amber Blake");
		createPerson("Brian Cole");
		createPerson("Carl Dixon");
		createPerson("Diane Eaton");
		createPerson("Edgar Flynn");
		createPerson("Faye Gordon");
		createPerson("Gavin Holt");
		createPerson("Those Awesome Guys");
		createPerson("Helen Ingram");
		createPerson("Isaac Jones");
		createPerson("Jenna K. Lowe");
		createPerson("Kyle Moss");
		createPerson("Lily Nash");
		createPerson("Miles Oliver");
		createPerson("Nora Pratt");
		createPerson("Owen Quill");
		createPerson("Piper Ross");
		createPerson("Reed Sawyer");
		createPerson("Frozen Pixel Studio");
		createPerson("Sara Thorne");
		createPerson("Tyson Vaughn");
		createPerson("Ursula West");
		createPerson("Wren");
		createPerson("Wade Xu");
		createPerson("Yvonne Zane");
		createPerson("Abel Archer");
		createPerson("Beth Baxter");
		createPerson("Cody Chase");
		createPerson("Daisy Drake");
		createPerson("Evan Ford");
		createPerson("Flora Gale");
		createPerson("Glen Hayes");
		createPerson("Holly Irons");
		createPerson("Ivy Jacobs");
		createPerson("Joel Kemp");
		createPerson("Kara Lind");
		createPerson("Lana Mossbird");
		createPerson("RJ Norwood");
		createPerson("Nolan Orr");
		createPerson("Opal Penn");
		createPerson("Ralph Quincy");
		createPerson("Stella Rowe");
		// The extra 80 and 180 move only these two texts; currentPosition is not advanced by them,
		// so maxPosition does not include the added gaps.
		createJobDescription(TXT.Get(TXT.CREDITS_THANKS_FAMILY)).y += 80f;
		createPerson(TXT.Get(TXT.CREDITS_THANKS_FOR_PLAYING)).y += 180f;
		slideBarBKG = FlxNew.Create<FlxSprite>(false);
		slideBarBKG.Construct(0f, 0f);
		slideBarBKG.loadGraphic(Data.instance.SpriteSliderBKG);
		@add(slideBarBKG);
		slideBarHandle = FlxNew.Create<FlxSprite>(false);
		slideBarHandle.Construct(0f, 0f);
		slideBarHandle.loadGraphic(Data.instance.SpriteSliderHandle);
		@add(slideBarHandle);
		// Scroll factor 0 keeps both slide bar sprites fixed on screen while the texts move
		// through offsetY.
		slideBarHandle.scrollFactorY = (slideBarHandle.scrollFactorX = (slideBarBKG.scrollFactorY = (slideBarBKG.scrollFactorX = 0f)));
		// Reads SettingsGroup.instance.backButton, so that instance must exist before Construct
		// runs; the bar is placed 30 pixels below the button.
		slideBarBKG._x = SettingsGroup.instance.backButton._x;
		slideBarBKG.y = SettingsGroup.instance.backButton.y + SettingsGroup.instance.backButton.height + 30f;
		slideBarHandle._x = slideBarBKG._x;
		slideBarHandle.scaleX = 1.5f;
		slideBarBKG.color = (slideBarHandle.color = 0u);
		// After layout currentPosition holds the y just below the last entry; the constants add up
		// to 802, so a layout ending at 5000 gives maxPosition 5802.
		maxPosition = currentPosition - 340f + 40f + 640f + 422f + 40f;
		// update clamps currentPosition to at least startPosition, so it can never equal this
		// value and the first update always applies offsets.
		lastPosition = -313131f;
		// Puts the cursor back at the top now that it is used as the scroll position.
		targetPosition = (currentPosition = startPosition);
		// The handle travels over the bar height minus its own height, so at maxPosition its
		// bottom meets the bar's bottom.
		slideBarHandle.y = scaleclamp(currentPosition, startPosition, maxPosition, slideBarBKG.y, slideBarBKG.y + slideBarBKG.height - slideBarHandle.height);
	}

	public override void Open()
	{
		base.Open();
		// Scrolling restarts at 1100, which is 520 past startPosition, rather than at the top.
		currentPosition = (targetPosition = 1100f);
		// Together with zeroing offsetY below, this forces the next update to reapply offsets for
		// the new position.
		lastPosition = -313131f;
		lastVelocity = 0f;
		startY = FlxG.mouse.screenY;
		state = DragState.NONE;
		for (int i = 0; i < texts.Count; i++)
		{
			texts[i].offsetY = 0f;
		}
		SettingsGroup.instance.bkg.scaleY = 3.25f;
		SettingsGroup.instance.blackOverlay.exists = true;
	}

	protected void goToTitleScreen()
	{
	}

	protected GameText createGroupTitle(string text, string url = "")
	{
		// A group title reserves 82 above and 64 below, 146 in total.
		currentPosition += 82f;
		GameText group = FlxNew.CreateText<GameText>(false);
		group.Construct(0f, 0f, creditsWidth, text, 52);
		@add(group);
		group.x = SettingsGroup.MENU_TEXT_X;
		group.y = currentPosition;
		group.adjustSizeToFrame = true;
		group.color = 16697881u;
		currentPosition += 64f;
		group.alignment = "left";
		group.scrollFactorX = (group.scrollFactorY = 0f);
		texts.Add(group);
		return group;
	}

	protected GameText createPerson(string text, string url = "")
	{
		GameText personText = FlxNew.CreateText<GameText>(false);
		// A person line adds 30 before and 36 after, 66 in total.
		currentPosition += 30f;
		personText.Construct(0f, 0f, creditsWidth, text, 32);
		@add(personText);
		personText.x = SettingsGroup.MENU_TEXT_X;
		personText.y = currentPosition;
		currentPosition += 36f;
		personText.color = 16777215u;
		personText.alignment = "left";
		personText.adjustSizeToFrame = true;
		personText.scrollFactorX = (personText.scrollFactorY = 0f);
		texts.Add(personText);
		return personText;
	}

	protected GameText createJobDescription(string text, string url = "")
	{
		GameText jobText = FlxNew.CreateText<GameText>(false);
		jobText.Construct(0f, 0f, creditsWidth, text, 26);
		@add(jobText);
		jobText.x = SettingsGroup.MENU_TEXT_X;
		jobText.y = currentPosition;
		// No leading gap is added, so a description sits directly under the preceding line and
		// advances the cursor by 36.
		currentPosition += 36f;
		jobText.color = 7566197u;
		jobText.alignment = "left";
		jobText.scrollFactorX = (jobText.scrollFactorY = 0f);
		jobText.adjustSizeToFrame = true;
		texts.Add(jobText);
		return jobText;
	}

	/// <summary>
	/// Treats the mouse as a two-state machine: a press starts a drag, each held frame moves
	/// targetPosition by the pointer's vertical motion, and release returns to NONE, leaving the
	/// velocity built during the drag for update to apply.
	/// </summary>
	private void scrollCredits()
	{
		switch (state)
		{
		case DragState.NONE:
			// Eases velocity toward zero; with elapsed at 1/60 it loses 8 percent per frame, so 20
			// falls to 18.4 after one frame.
			lastVelocity += (0f - lastVelocity) * 0.08f * 60f * FlxG.elapsed;
			if (FlxG.mouse.justPressed)
			{
				state = DragState.PRESSED;
				startY = FlxG.mouse.screenY;
				// A fresh press cancels any remaining coasting velocity.
				lastVelocity = 0f;
			}
			break;
		case DragState.PRESSED:
			if (FlxG.mouse.pressed)
			{
				// Motion since the previous frame, because startY is refreshed below on every held
				// frame.
				float dragDelta = FlxG.mouse.screenY - startY;
				targetPosition += dragDelta * dragDirection;
				if (targetPosition < startPosition)
				{
					targetPosition = startPosition;
				}
				if (targetPosition > maxPosition)
				{
					targetPosition = maxPosition;
				}
				startY = FlxG.mouse.screenY;
				// Velocity eases toward the drag delta by 30 percent per frame at elapsed 1/60 and
				// is capped to ±50, so a fast flick leaves at most 50 to coast with after release.
				lastVelocity += (dragDelta - lastVelocity) * 0.3f * 60f * FlxG.elapsed;
				if (lastVelocity < -50f)
				{
					lastVelocity = -50f;
				}
				if (lastVelocity > 50f)
				{
					lastVelocity = 50f;
				}
			}
			else
			{
				state = DragState.NONE;
			}
			break;
		}
	}

	public override void update()
	{
		base.update();
		// Keyboard input replaces mouse handling for that frame: it cancels a drag, sets a fixed
		// velocity of ±20 and skips scrollCredits, so no decay happens on that frame.
		if (Controls.MENU_MOVE_DOWN || Controls.MENU_MOVE_UP)
		{
			if (Controls.MENU_MOVE_DOWN)
			{
				SFX.ButtonHovers();
				state = DragState.NONE;
				// With -20, the subtraction below adds 1200 * timeElapsed to targetPosition,
				// scrolling forward.
				lastVelocity = -20f;
			}
			if (Controls.MENU_MOVE_UP)
			{
				SFX.ButtonHovers();
				state = DragState.NONE;
				lastVelocity = 20f;
			}
		}
		else
		{
			scrollCredits();
		}
		if (state == DragState.NONE)
		{
			// Velocity only moves the list when no drag is held; during a drag the pointer moves
			// targetPosition directly.
			targetPosition -= 60f * lastVelocity * timeElapsed;
		}
		// Constant forward drift of 50 per unit of timeElapsed, applied in every state.
		targetPosition += 50f * timeElapsed;
		if (targetPosition < startPosition)
		{
			targetPosition = startPosition;
		}
		// Passing maxPosition marks the end and wraps back to startPosition, so the maxPosition
		// assignment is immediately replaced.
		if (targetPosition > maxPosition)
		{
			targetPosition = maxPosition;
			reachedEnd = true;
			targetPosition = startPosition;
		}
		currentPosition = targetPosition;
		slideBarHandle.y = scaleclamp(currentPosition, startPosition, maxPosition, slideBarBKG.y, slideBarBKG.y + slideBarBKG.height - slideBarHandle.height);
		// Offsets are recomputed only when the position changed, which after Open relies on
		// lastPosition holding the sentinel.
		if (lastPosition != currentPosition)
		{
			for (int i = 0; i < texts.Count; i++)
			{
				GameText gameText = texts[i];
				// Every text receives the same value, computed from currentPosition over
				// startPosition..maxPosition onto 0..(maxPosition - startPosition).
				gameText.offsetY = scaleclamp(currentPosition, startPosition, maxPosition, 0f, maxPosition - startPosition);
			}
			lastPosition = currentPosition;
		}
	}
}
