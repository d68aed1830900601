/*
 * Draws a screen transition overlay that registers itself in the state's exclusivity list. A
 * timer, advanced each update by elapsed time times 1.4, drives the animation.
 * updatePositionsAndAlpha maps the timer onto two gate positions and a full-screen black fade,
 * moving in when isClosing is false and out when it is true. In propeller mode a spinning
 * propeller sweeps across the screen, and a masked logo follows it in draw. Once the timer passes
 * transitionLength, the overlay switches to nextState or removes itself.
 */
using UnityEngine;
using Flixel;

public class TransitionState : FlxGroup
{
	enum TRANSITION_TYPE
	{
		PROPELLER,
		LOGO
	}
	/// <summary>
	/// Picks between the propeller sweep with a masked logo and a plain logo that grows and follows
	/// the black fade.
	/// </summary>
	TRANSITION_TYPE transitionType = TRANSITION_TYPE.PROPELLER;

    /// <summary>
    /// When null, the finished overlay removes itself from the state instead of switching state.
    /// </summary>
    string nextState;
    // The time it takes to make the gates come up
    float transitionLength = 0.8f;
    float transitionTimer = 0; //Goes from 0 to transitionLength (for all the transition animaion)
    FlxSprite upGate;
    FlxSprite downGate;
    bool playedClosedSound;
    /// <summary>
    /// Ensures the final switch or removal happens once, even though update keeps running.
    /// </summary>
    bool stateSwitched = false;
	public GameObject logoMaskPrefab;
	public SpriteMask logoMask;
    FlxSprite blackSprite;
    /// <summary>
    /// Overwritten in Construct. False plays gates moving in and black fading up to opaque. True
    /// plays gates moving out and the black fading from 0.8 down to 0.
    /// </summary>
    bool isClosing = true;
    float MIN_BLACK_ALPHA = 0.0f;
    float MAX_BLACK_ALPHA = 0.8f;

    FlxSprite logoFromMask;


	FlxGroup blackPropellersGroup;
	FlxSprite propeller;

    FlxSprite logo;

    /// <summary>
    /// Guards removeFromActiveExclusivityList so it runs once, either at 60% of the timer when
    /// isClosing is true or at the end.
    /// </summary>
    bool removedExclusive = false;

    float openingDelayTimer;

    public void Construct(string nextState, bool isClosing = false)
    {
        Construct(0);

        this.scrollFactorX = this.scrollFactorY = 0;

        // Registered here and removed in update, guarded by removedExclusive.
        FlxG.state.addToActiveExclusivityList(this);

        this.nextState = nextState;
        this.isClosing = isClosing;
        this.blackSprite = FlxNew.Create<FlxSprite>();
        this.blackSprite.Construct(0, 0);
        this.blackSprite.loadGraphic(Data.instance.SpriteDotBlack);
        // Stretched by 1400 on both axes to act as a full-screen fade layer.
        this.blackSprite.scaleX = this.blackSprite.scaleY = 1400.0f;

        if(isClosing)
            this.blackSprite.alpha = MIN_BLACK_ALPHA;
        else
            this.blackSprite.alpha = MAX_BLACK_ALPHA;

        this.blackSprite._x = FlxG.width * 0.5f;
        this.blackSprite._y = FlxG.center;
        this.add(this.blackSprite);

        this.upGate = FlxNew.Create<FlxSprite>();
        this.upGate.Construct(0, 0, Data.instance.SpriteGateUp);
        this.add(this.upGate);
        this.downGate = FlxNew.Create<FlxSprite>();
        this.downGate.Construct(0, 0, Data.instance.SpriteGateDown);
        this.add(this.downGate);

		if (transitionType == TRANSITION_TYPE.PROPELLER)
		{
			this.blackPropellersGroup = FlxNew.Create<FlxGroup>();
			this.blackPropellersGroup.Construct(0);
			this.add(blackPropellersGroup);
            
			if(!isClosing)
			{
				// Takes the sprite and the SpriteMask from the state's logo-with-mask prefab. draw
				// then slides the mask each frame to follow the propeller.
				logoMaskPrefab = (GameObject) GameObject.Instantiate(FlxG.state.logoWithMask, new Vector3(FlxG.height, FlxG.height, 0), Quaternion.identity);

				logoFromMask = logoMaskPrefab.GetComponentInChildren<FlxSprite>();
				logoFromMask.Construct(0, 0);
				logoFromMask.loadGraphic(Data.instance.SpriteLogo);
				logoFromMask.scrollFactorX = logoFromMask.scrollFactorY = 0;
				this.add(logoFromMask);

				// Sizes the logo to 35% of screen height. For example, a 720-pixel screen and a
				// 400-pixel logo give a scale of 252/400 = 0.63.
				logoFromMask.scaleY = 0.35f * FlxG.height / logoFromMask.height;
				logoFromMask.scaleX = logoFromMask.scaleY;
				logoFromMask._y = FlxG.center;

				logoFromMask._x = FlxG.center;
				logoMask = logoMaskPrefab.GetComponent<SpriteMask>();

				SFX.MenuTransition();
			}

			this.propeller = FlxNew.Create<FlxSprite>();
			this.propeller.Construct(0, 0);
			this.propeller.loadGraphic(Data.instance.SpriteTransitionPropeler);
			this.propeller.scaleX = this.propeller.scaleY = 1.25f;
			// The propeller is created in both directions but only added to the group when
			// isClosing is false.
			if(!isClosing)
				this.add(this.propeller);
		}
		else
		{
		    this.logo = FlxNew.Create<FlxSprite>();
		    this.logo.Construct(0, 0);
		    this.logo.loadGraphic(Data.instance.SpriteLogo);
		    if(!isClosing)
		        this.add(logo);
		    this.logo.scrollFactorX = this.logo.scrollFactorY = 0;
		    this.logo._x = FlxG.center;
		    this.logo._y = FlxG.center;
		    // The logo starts at 3.5% of screen height, about 25 pixels on a 720-pixel screen.
		    // update then adds elapsed time to its scale.
		    this.logo.scaleY = 0.035f * FlxG.height / logo.height;
		    this.logo.scaleX = this.logo.scaleY;
		}

        // Applies the timer-zero gate positions and alpha immediately, so the first frame matches
        // the start of the animation. This replaces the alpha chosen above.
        updatePositionsAndAlpha();
        this.blackSprite.scrollFactorX = this.upGate.scrollFactorX = this.downGate.scrollFactorX = 0;
        this.blackSprite.scrollFactorY = this.upGate.scrollFactorY = this.downGate.scrollFactorY = 0;

        if(propeller != null)
            this.propeller.scrollFactorX = this.propeller.scrollFactorY = 0;

        upGate.visible = downGate.visible = false;

		if (transitionType == TRANSITION_TYPE.PROPELLER)
		{
	        // Left propeer position
	        float x = 180;
	        // Starts the propeller at angle 180 from the centre, one propeller width plus
	        // FlxG.center away.
	        propeller._x = FlxG.center + lengthdir_x(propeller.width + FlxG.center, x);
	        propeller._y = FlxG.center + lengthdir_y(propeller.width + FlxG.center, x);

	        // Rotate
	        propeller.angularVelocity = 500;

	        // Aims it back toward the centre. update replaces the speed every frame but keeps this
	        // direction.
	        propeller.setVelocity(2200, propeller.angleTowards(FlxG.center, FlxG.center));
		}
    }

    /// <summary>
    /// Gates use the full transitionLength, while the black fade finishes at 80% of it. For
    /// example, moving in with length 0.8 and timer 0.32, upGate is 40% of the way from -height to
    /// 0, and black alpha is 0.32/0.64 = 0.5.
    /// </summary>
    void updatePositionsAndAlpha()
    {
        if(!isClosing)
        {
            upGate.y = PH.scaleclamp(transitionTimer, 0, transitionLength, -upGate.height, 0);
            downGate.y = PH.scaleclamp(transitionTimer, 0, transitionLength, Global.HEIGHT, Global.HEIGHT / 2f);

            blackSprite.alpha = PH.scaleclamp(transitionTimer, 0, transitionLength * 0.8f, MIN_BLACK_ALPHA, 1);
        }
        else
        {
            upGate.y = PH.scaleclamp(transitionTimer, 0, transitionLength, 0, -upGate.height);
            downGate.y = PH.scaleclamp(transitionTimer, 0, transitionLength, Global.HEIGHT/2, Global.HEIGHT);

            blackSprite.alpha = PH.scaleclamp(transitionTimer, 0, transitionLength * 0.8f, MAX_BLACK_ALPHA, MIN_BLACK_ALPHA);
        }
    }

	/// <summary>
	/// Adds one black copy at the propeller's current spot and scale. update calls it every frame
	/// while isClosing is false, so the group grows by one sprite per frame.
	/// </summary>
	void spawnBlackPropellersCopies()
	{
		// Create some burst of black propellers
		FlxSprite blackPropeller = FlxNew.Create<FlxSprite>();
		blackPropeller.Construct(0,0);
		blackPropeller.loadGraphic(Data.instance.SpriteTransitionPropellerBlack);
		blackPropellersGroup.add(blackPropeller);
		blackPropeller.scaleX = blackPropeller.scaleY = this.propeller.scaleX;
        blackPropeller.color = (uint) 0x000000;
		blackPropeller._x = propeller._x;
		blackPropeller._y = propeller._y;
	}

    public override void draw()
    {
		if (!isClosing)
		{
			// Reposition the mask so it hides the propeller
			var oldMaskX = logoMaskPrefab.transform.position.x;
			logoMaskPrefab.transform.position = new Vector3(propeller._x - 1000, logoMaskPrefab.transform.position.y , 0);
			float diffMask = logoMaskPrefab.transform.position.x - oldMaskX;

            logoFromMask._y = FlxG.center;
			logoFromMask._x = FlxG.center - diffMask;

            // x and y are then set from the screen size and the logo's scaled size. For example,
            // on a 1280-wide screen with a 400-wide logo at scale 0.63: 1280 - 120 - 400 + 189 =
            // 949.
            logoFromMask.x = FlxG.width - 120 - logoFromMask.width + logoFromMask.width * logoFromMask.scaleX * 0.75f;
            logoFromMask.y = FlxG.height - logoFromMask.height - 120 + logoFromMask.height * logoFromMask.scaleY * 0.75f;

            // The logo stays transparent for the first half of the timer and then fades in
            // linearly. With length 0.8, a timer of 0.6 gives alpha 0.5.
            logoFromMask.alpha = scaleclamp(transitionTimer, 0.5f * transitionLength, 1 * transitionLength, 0, 1);
		}

        base.draw();
    }

    public override void update()
    {
		// Scales both the propeller speed and the timer. With the default length of 0.8, the
		// transition lasts 0.8/1.4 ≈ 0.57 seconds of elapsed time.
		float speedFactor = 1.4f;

		if (transitionType == TRANSITION_TYPE.PROPELLER)
		{
		    // Speed ramps from 3.57 × 800 ≈ 2856 to 3.57 × 2000 = 7140 as the timer runs, keeping
		    // the current direction.
		    this.propeller.setVelocity((2.55f*speedFactor) * scaleclamp(transitionTimer, 0, transitionLength, 800, 2000), propeller.getDirection());

		    if (!isClosing)
				spawnBlackPropellersCopies();
		}
		else
		{
            // The logo grows by one scale unit per second of elapsed time, uniformly, and copies
            // the black fade's alpha.
            this.logo.scaleX += 1 * timeElapsed;
            this.logo.scaleY = logo.scaleX;
		    this.logo.alpha = blackSprite.alpha;
		      
		}

        transitionTimer += (speedFactor) * timeElapsed;

        openingDelayTimer += (speedFactor) * timeElapsed;
        if (openingDelayTimer < 0)
            transitionTimer = 0;

        updatePositionsAndAlpha();
       

        // Plays the gate-closed sound once, when the timer first reaches the length, and only when
        // isClosing is false.
        if (transitionTimer >= transitionLength && !playedClosedSound)
        {
            playedClosedSound = true;

            if(!isClosing)
                SFX.TransitionGateClosed();
        }

        // When isClosing is true, the overlay leaves the exclusivity list at 60% of the length,
        // 0.48 by default, before its animation ends.
        if(isClosing && transitionTimer > transitionLength * 0.6f && ! removedExclusive)
        {
            removedExclusive = true;
            FlxG.state.removeFromActiveExclusivityList(this);
        }

        // Runs once after the timer passes the length. It resets FlxG.timeScale to 1 and makes
        // sure the exclusivity entry is gone. It then either stops effects and switches to
        // nextState, passing FlxG.nextClass, or removes the overlay from the state.
        if (transitionTimer > transitionLength * 1 && !stateSwitched)
        {
			
            stateSwitched = true;
            FlxG.timeScale = 1;

            if (!removedExclusive)
            {
                removedExclusive = true;
                FlxG.state.removeFromActiveExclusivityList(this);
            }
            if (nextState != null)
            {
                SoundManager.StopSFX();

                FlxG.switchState(nextState, true, FlxG.nextClass);
            }
            else if (FlxG.state != null && FlxG.state.transitionState != null)
            {
                FlxG.state.remove(this, true);
            }

        }

        // Children update after this frame's timer, positions and velocities have been set.
        base.update(); 
    }

	public override void destroy()
	{
		base.destroy();
	}
}
