/*
 * Reveals a claimed award after the claim box is used. Construct hides AwardClaimBox and builds an
 * empty stage. update then runs a state machine. In state -1, it places the closed box over the
 * claim icon and plays a shared explosion effect. In state 0, it waits 0.4 s, then onBoxExploded
 * builds the reveal. In state 1, the reveal slides up before the texts and back button appear. The
 * back button starts state 2, a one-second fade that ends in Close and state 3. The two Construct
 * overloads differ only in whether the award is a Sprite or a mission button group.
 */
using UnityEngine;
using Flixel;
using DG.Tweening;

using System;






public class AwardGroupUpgradeReceived : AwardGroup
{
	/// <summary>
	/// Set only in onBoxExploded; Close does nothing until then.
	/// </summary>
	public bool isShakingAnimationFinished;

	public FlxSprite closedBoxSprite;
	public FlxSprite upgradeBackground;

	private float shakingTimer;

	public FlxSprite textBackground;

	BlockyText nameText;
	GameText descriptionText;
	BlockyText awardWonText;

	/// <summary>
	/// True from Open until Close, shared by every instance.
	/// </summary>
	public static bool isShown;

	public FlxSprite upgradeSprite;

	protected string name;
	protected string description;
	protected Sprite awardSprite;
	protected string awardWonString;

	protected LevelButtonGroupMission missionGroup;


	Button backButton;

	float stateTimer;
	/// <summary>
	/// -1 until the first update, then 0 to 3 as described in the state comments below.
	/// </summary>
	private int state = -1;
	/// <summary>
	/// Start height of the slide in state 1; overwritten once the reveal is built.
	/// </summary>
	private float startYOfUpgradeSprite = 100;
	private float playSFXTimer = 0.3f;
	float textBackgroundWidth;
	float textBackgroundHeight;

	FlxGroup unlockedAwardsGroup;
	FlxGroup explodingBoxGroup;

	private float mouseMovedTimer;
	private AudioSource kinderEggShakeSFX;
	private float shakingT;

	public static AwardGroupUpgradeReceived instance = null;
	

	public AwardGroupUpgradeReceived()
	{

	}

	public void Construct(Action OnClose, string name,string description, Sprite awardSprite, string awardWonString, float textBackgroundWidth, float textBackgroundHeight)
	{
		base.Construct(OnClose);


		FlxG.state.addToActiveExclusivityList(this);

		instance = this;

		this.name = name;
		this.description = description;
		this.awardSprite = awardSprite;
		this.awardWonString = awardWonString;
		this.textBackgroundWidth = textBackgroundWidth;
		this.textBackgroundHeight = textBackgroundHeight;


		scrollFactorX = scrollFactorY = 0;

		unlockedAwardsGroup = FlxNew.Create<FlxGroup>();
		unlockedAwardsGroup.Construct();
		add(unlockedAwardsGroup);

		closedBoxSprite = FlxNew.Create<FlxSprite>();
		closedBoxSprite.Construct(0,0);
		closedBoxSprite.loadGraphic(Data.instance.SpriteUpgradesAwardUnlockingShakingAnimation);
		add(closedBoxSprite);

		explodingBoxGroup = FlxNew.Create<FlxGroup>();
		explodingBoxGroup.Construct();
		add(explodingBoxGroup);

		// AwardClaimBox.instance must already exist, since it is dereferenced here and in update.
		AwardClaimBox.instance.exists = false;



		closedBoxSprite.alpha = 0;
	}

	public void Construct(Action OnClose, string name,string description, LevelButtonGroupMission missionGroup, string awardWonString, float textBackgroundWidth, float textBackgroundHeight)
	{
		base.Construct(OnClose);

		FlxG.state.addToActiveExclusivityList(this);

		instance = this;

		this.name = name;
		this.description = description;
		this.missionGroup = missionGroup;
		this.awardWonString = awardWonString;
		this.textBackgroundWidth = textBackgroundWidth;
		this.textBackgroundHeight = textBackgroundHeight;

		awardSprite = null;

		scrollFactorX = scrollFactorY = 0;

		unlockedAwardsGroup = FlxNew.Create<FlxGroup>();
		unlockedAwardsGroup.Construct();
		add(unlockedAwardsGroup);

		closedBoxSprite = FlxNew.Create<FlxSprite>();
		closedBoxSprite.Construct(0,0);
		closedBoxSprite.loadGraphic(Data.instance.SpriteUpgradesAwardUnlockingShakingAnimation);
		add(closedBoxSprite);

		explodingBoxGroup = FlxNew.Create<FlxGroup>();
		explodingBoxGroup.Construct();
		add(explodingBoxGroup);

		AwardClaimBox.instance.exists = false;


		closedBoxSprite.alpha = 0;
	}

	public void addUnlockedAwardsGroup()
	{
		// Moves the state machine into the slide-in stage with a fresh timer.
		state = 1;
		stateTimer = 0;

		unlockedAwardsGroup.scrollFactorX = unlockedAwardsGroup.scrollFactorY = 0;

		float xOfUpgrade = closedBoxSprite.x;
		float yOfUpgrade = closedBoxSprite.y;

		if(awardSprite != null)
		{
			upgradeBackground = FlxNew.Create<FlxSprite>();
			upgradeBackground.Construct(0, 0);
			upgradeBackground.loadGraphic(Data.instance.SpriteUpgradeAwardBackground);
			unlockedAwardsGroup.add(upgradeBackground);
			upgradeBackground.scrollFactorY = upgradeBackground.scrollFactorX = 0;

			upgradeBackground._x = FlxG.center;
			upgradeBackground.y = 180;
			// The background is drawn slightly larger than the closed box, at 0.25 above its
			// scale.
			upgradeBackground.scaleY = upgradeBackground.scaleX = closedBoxSprite.scaleX + 0.25f;

			upgradeSprite = FlxNew.Create<FlxSprite>();
			upgradeSprite.Construct(0, 0);
			upgradeSprite.loadGraphic(awardSprite);
			unlockedAwardsGroup.add(upgradeSprite);
			// Makes the drawn width 300 times the closed box scale; for example, a 150-wide sprite
			// with box scale 0.5 gets scale 1.
			upgradeSprite.scaleX = upgradeSprite.scaleY = closedBoxSprite.scaleX * 300 / upgradeSprite.width;
			upgradeSprite._x = upgradeBackground._x;
			upgradeSprite._y = upgradeBackground._y;
			upgradeSprite.scrollFactorY = upgradeSprite.scrollFactorX = 0;

			startYOfUpgradeSprite = upgradeSprite._y;
		}
		
		if(missionGroup != null)

		{
			unlockedAwardsGroup.add(missionGroup);
			missionGroup.scrollFactorY = missionGroup.scrollFactorX = 0;
			// Mission groups always start at 180 and slide to 60, while sprite awards slide from
			// their background's y to 80.
			missionGroup.y = startYOfUpgradeSprite = 180;
		}

		textBackground = FlxNew.Create<FlxSprite>();
		textBackground.Construct();
		textBackground.makeGraphic(textBackgroundWidth, textBackgroundHeight, 0xFF000000);
		textBackground.alpha = 0.2f;

		unlockedAwardsGroup.add(textBackground);
		textBackground.scrollFactorY = textBackground.scrollFactorX = 0;

		// The text background, texts and back button stay hidden until the slide in state 1
		// completes.
		textBackground.exists = false;

		textBackground._x = FlxG.center;
		// Puts the text panel 140 above the bottom of the screen.
		textBackground.y = FlxG.height - textBackground.height - 140;

		
		awardWonText = FlxNew.CreateText<BlockyText>();
		float awardWonTextDistanceFromTop = 20;
		// Spans the camera's upscaled width, 20 from the top.
		awardWonText.Construct(FlxG.camera.realCamera.upscaledX, awardWonTextDistanceFromTop, FlxG.camera.realCamera.upscaledWidth, awardWonString, 32);
		unlockedAwardsGroup.add(awardWonText);

		nameText = FlxNew.CreateText<BlockyText>();
		nameText.Construct(textBackground.x + 20, textBackground.y + 10, textBackground.width - 40, name, 32);
		unlockedAwardsGroup.add(nameText);

		descriptionText = FlxNew.CreateText<GameText>();
		// Sits 2 below the rendered name text, which must be constructed first.
		descriptionText.Construct(textBackground.x, nameText.y + nameText.textHeight+2, textBackground.width, description, 22, "center", 0xEBEBEBu, Data.FontRead);
		descriptionText.blend = null;
		descriptionText.addFilter(4f+0,90, 0, 1, 0, 0,1.0f, 0);
		unlockedAwardsGroup.add(descriptionText);

		backButton = FlxNew.Create<Button>();
		backButton.Construct(0, 0, Data.instance.SpriteNewButtonsExit, HideWhenBackButtonClicked);
		unlockedAwardsGroup.add(backButton);

		backButton.scrollFactorY = backButton.scrollFactorX = 0;

		backButton._x = FlxG.center;
		backButton.y = 480;
		backButton.scaleX = backButton.scaleY = 0.8f;
		// Mission rewards push the back button 20 lower than sprite rewards.
		if(missionGroup != null)
		{
			backButton.y += 20;
		}

		nameText.exists = descriptionText.exists = awardWonText.exists = backButton.exists = false;
		nameText.scrollFactorY = nameText.scrollFactorX = 
		descriptionText.scrollFactorY = descriptionText.scrollFactorX =
		awardWonText.scrollFactorY = awardWonText.scrollFactorX = 0;
	}

	private void HideWhenBackButtonClicked()
	{
		// Starts the fade-out; hiding the button prevents a second press during it.
		state = 2;
		stateTimer = 0;

		backButton.exists = false;
	}

	
	/// <summary>
	/// Left empty, so the base class's progress sound does not play for this popup.
	/// </summary>
	public override void OnShown()
	{
	}

	public override void Open()
	{
		isShown = true;
	}

	protected override void checkClose()
    {
		// Mouse-press closing is allowed only after the fade-out has finished.
		if(state == 3)
        	base.checkClose();
	}

	public override void Close()
	{

		// Ignored until onBoxExploded has run.
		if(!isShakingAnimationFinished)
			return;

		FlxG.state.removeFromActiveExclusivityList(this);
		
		isShown = false;

		base.Close();
	}

	private void onBoxExploded()
	{
		isShakingAnimationFinished = true;

		addUnlockedAwardsGroup();


		closedBoxSprite.exists = false;
	}

	public override void update()
	{
		base.update();

		// backButton is null until addUnlockedAwardsGroup runs in state 0.
		if(backButton != null)
		{
			if(PlayerCursor.instance.shown)
			{
				backButton.isChecked = false;
			}
			else
			{
				backButton.isChecked = true;
			}

			if(Controls.MENU_ENTER)
			{
				backButton.activate();
			}
		}


		if(state == -1)
		{
			float delay = 0f;

			stateTimer += (2*timeElapsed * scaleclamp(stateTimer, 0, 1.25f + delay, 1, 4));

			closedBoxSprite.alpha = 0;
			closedBoxSprite.exists = false;

			// Created lazily once and kept on LevelSelectionScreen, so later popups reuse the same
			// effect.
			if(LevelSelectionScreen.instance.awardBoxExplosionEffect == null)
			{
				LevelSelectionScreen.instance.awardBoxExplosionEffect = FlxNew.Create<AwardBoxExplosionEffect>();
				LevelSelectionScreen.instance.awardBoxExplosionEffect.Construct();
			}
			
			explodingBoxGroup.add(LevelSelectionScreen.instance.awardBoxExplosionEffect);

			// Centres the closed box on the claim icon in screen coordinates.
			closedBoxSprite.screenX = AwardClaimBox.instance.awardBox.screenX + AwardClaimBox.instance.awardBox.width *0.5f - closedBoxSprite.width*0.5f;
			closedBoxSprite.screenY = AwardClaimBox.instance.awardBox.screenY + AwardClaimBox.instance.awardBox.height*0.5f - closedBoxSprite.height*0.5f;

			// Matches the closed box's drawn width to the icon's drawn width; for an icon 200 wide
			// at scale 1 and a box 400 wide, the scale is 0.5.
			closedBoxSprite.scaleX = AwardClaimBox.instance.awardBox.width*AwardClaimBox.instance.awardBox.scaleX / closedBoxSprite.width;
			closedBoxSprite.scaleY = closedBoxSprite.scaleX;

			LevelSelectionScreen.instance.awardBoxExplosionEffect.play(closedBoxSprite._x, closedBoxSprite._y);
			
			stateTimer = 0;
			state = 0;
		}
		else if(state == 0)
		{
			stateTimer += (timeElapsed);
			if(stateTimer > 0.4f)
			{
				onBoxExploded();
			}
		}
		else
		{
			if(state == 1)
			{
				// The timer runs ten times faster than real time, so the slide from 0 to 1 takes
				// 0.1 s.
				stateTimer += 10*timeElapsed;

				if(upgradeBackground != null)
				{
					upgradeBackground.y = scaleclamp(stateTimer, 0, 1, startYOfUpgradeSprite, 80);
					upgradeSprite._y = upgradeBackground._y;
				}
				if(missionGroup != null)
				{
					missionGroup.y = scaleclamp(stateTimer, 0, 1, startYOfUpgradeSprite, 60);
				}

				if(stateTimer > 1)
				{
					// Re-applied every frame once the slide is done.
					backButton.exists = textBackground.exists 
					= nameText.exists = descriptionText.exists = awardWonText.exists = true;

					descriptionText.alpha = nameText.alpha = awardWonText.alpha = 1;

					if(upgradeBackground != null)
					{
						// Wobbles the reward by up to 4 degrees either way, with the sprite
						// following the background.
						upgradeBackground.angle = UMath.sin(4 * FlxState.globalTotalTimeElapsed) * 4;
						upgradeSprite.angle = upgradeBackground.angle;
					}

					// For mission rewards, the text panel, name and description are marked as not
					// existing, but they are still updated and drawn directly below.
					if(missionGroup != null)
					{
						textBackground.exists = descriptionText.exists = nameText.exists = false;
					}

					backButton.update();
					backButton.draw();

					awardWonText.update();
					awardWonText.draw();

					if(missionGroup != null)
					{
						textBackground.update();
						textBackground.draw();

						descriptionText.update();
						descriptionText.draw();

						nameText.update();
						nameText.draw();
					}
				}
			}
			else if(state == 2)
			{
				stateTimer += timeElapsed;
				
				// Fades from 1 to 0 over one second of real time.
				nameText.alpha = awardWonText.alpha = descriptionText.alpha = scaleclamp(stateTimer,0,1,1,0);

				if(upgradeBackground != null)
					upgradeBackground.alpha = descriptionText.alpha;

				if(missionGroup != null)
					missionGroup.alpha = descriptionText.alpha;

				// The panel keeps its 0.2 ratio while fading, so the check below trips at about
				// 0.95 s, when the other alpha reaches 0.05.
				textBackground.alpha = descriptionText.alpha * 0.2f;

				if(upgradeBackground != null)
					upgradeBackground.angle = UMath.sin(4 * FlxState.globalTotalTimeElapsed) * 4;

				if(upgradeBackground != null)
					upgradeSprite.angle = upgradeBackground.angle;

				if(textBackground.alpha <= 0.01f)
				{
					Close();
					// Set after Close, so the state 3 mouse-close path only applies if update
					// keeps running.
					state = 3;

				}

				
			}
		}

	}

}
