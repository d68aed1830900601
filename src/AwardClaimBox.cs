/*
 * Shows a bobbing award icon over slowly rotating stripes, with a claim button beneath it and a
 * black overlay fading in behind everything. Construct publishes the box as the static instance
 * and puts it on the state's exclusivity list. The first claim, by click or MENU_ENTER, hides the
 * stripes and button, sets isActivated and takes the box off that list. The x and y setters push
 * positions to the child sprites, so every child must exist before either setter runs.
 */
using UnityEngine;
using Flixel;



public class AwardClaimBox : FlxGroup
{
	public FlxSprite awardBox;
	public Button claimButton;
	private GameText claimButtonText;
	private FlxSprite rotatingStripesEffect;
	public HelicopterData data;

	public static AwardClaimBox instance;

	public bool isActivated;
	private FlxSprite blackOverlay;

	private float floatingEffectT = 0;

	public AwardClaimBox()
	{

	}

	public void Construct()
	{
		base.Construct();

		instance = this;

		setupGraphics();
		FlxG.state.addToActiveExclusivityList(this);
	}

	/// <summary>
	/// Set by activate; onButtonClicked checks it so the claim runs at most once per box.
	/// </summary>
	bool claimButtonActivated = false;

	public override void update()
	{
		base.update();

		floatingEffectT += timeElapsed;

		// Bobs the icon by up to 10 units either way using time accumulated since construction;
		// changing offsetY leaves awardBox.y, which the y setter lays the button out from,
		// unchanged.
		awardBox.offsetY = UMath.sin(floatingEffectT/2*UMath.PI_2)*10;


		// The button shows as checked only while the player cursor is hidden.
		if(PlayerCursor.instance.shown)
		{
			claimButton.isChecked = false;
		}
		else
		{
			claimButton.isChecked = true;
		}

		if(Controls.MENU_ENTER)
		{
			claimButton.activate();
		}

		// Fades in at 4 alpha per second, so it reaches the 0.8 cap after 0.2 s and is clamped
		// there.
		if(blackOverlay.alpha < 0.8f)
		{
			blackOverlay.alpha += 4f * timeElapsed;

			if(blackOverlay.alpha >= 0.8f)
			{
				blackOverlay.alpha = 0.8f;
			}
		}
	}

	protected void setupGraphics()
	{
		scrollFactorX = scrollFactorY = 0;

		blackOverlay = FlxNew.Create<FlxSprite>();
		blackOverlay.Construct(0, 0);
		blackOverlay.loadGraphic(Data.instance.SpriteDotBlack);
		blackOverlay.scaleX = FlxG.width + 2000;
		blackOverlay.scaleY = FlxG.height;

		// With the origin at the top-left, scaling stretches right and down from x; setting x to
		// -1000 below spreads the extra 2000 of width across both sides of the screen.
		blackOverlay.originX = blackOverlay.originY = 0;

		add(blackOverlay);
		blackOverlay.alpha = 0;
		blackOverlay.x = -1000;
		blackOverlay.scrollFactorX = blackOverlay.scrollFactorY = 0;



		rotatingStripesEffect = FlxNew.Create<FlxSprite>();
		rotatingStripesEffect.Construct(0, 0);
		rotatingStripesEffect.loadGraphic(Data.instance.SpriteLSCardAwardCircleStripes);
		add(rotatingStripesEffect);

		// Turns 30 degrees per second for as long as the stripes exist.
		rotatingStripesEffect.angularVelocity = 30;

		rotatingStripesEffect.scaleX = rotatingStripesEffect.scaleY = 1.6f;
		rotatingStripesEffect.alpha = 0.1f;

		
		awardBox = FlxNew.Create<FlxSprite>();
		awardBox.Construct(0, 0);
		awardBox.loadGraphic(Data.instance.SpriteLSCardAwardIcon);
		add(awardBox);


		claimButton = FlxNew.Create<Button>();
		claimButton.Construct(0, 0, Data.instance.SpriteLSCardAwardClaimPrize, onButtonClicked);
		add(claimButton);

		claimButtonText = FlxNew.CreateText<GameText>();
		claimButtonText.Construct(0, 0, claimButton.width, TXT.Get(TXT.BUTTON_NAME_CLAIM), 44, "center", 0x010101u, Data.FontBombard);
		claimButtonText.blend = null;
		claimButtonText.disableUnderlay();
		claimButtonText._x = claimButton._x;
		claimButtonText._y = claimButton._y;
		add(claimButtonText);


		// Runs last because the x and y setters move every child; y places the button 70 below the
		// icon's bottom edge.
		x = FlxG.center;
		y = FlxG.center - 100f;
	}

	public void onButtonClicked()
	{

		if(!claimButtonActivated)
		{
			// The exists check means a hidden button cannot trigger the claim.
			if(claimButton != null && claimButton.exists)
				activate();
		}
	}

	void activate()
	{
		claimButtonActivated = true;

		if(rotatingStripesEffect != null)
		{
			rotatingStripesEffect.exists = false;
		}

		if(claimButton != null)
		{
			claimButton.exists = false;
			claimButtonText.exists = false;
		}
		isActivated = true;
		FlxG.state.removeFromActiveExclusivityList(this);
	}

	private float _x;


	public float x
	{
		get
		{
			return _x;
		}

		set
		{
			_x = value;
			awardBox._x = value;
			claimButton._x = awardBox._x;
			claimButtonText._x = claimButton._x;
			rotatingStripesEffect._x = awardBox._x;
		}
	}
	private float _y;
	public float y
	{
		get
		{
			return _y;
		}

		set
		{
			_y = value;
			awardBox._y = value;
			claimButton.y = awardBox.y + awardBox.height + 70;
			claimButtonText._y = claimButton._y;
			rotatingStripesEffect._y = awardBox._y;
		}
	}
}
