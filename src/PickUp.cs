/*
 * Collectable that waits for the player, flies to them once inside a magnet range and is then
 * activated; otherwise it slowly fades and expires. reset derives the range from the player's
 * MAGNET_STRENGTH. update checks for attraction every frame and runs reduceLife while the pickup
 * is not following a living player. addInfoText provides a pooled floating text at the pickup or
 * at the mouse.
 */
using UnityEngine;
using System.Collections.Generic;
using Flixel;

public class PickUp : FlxSprite
{
    /// <summary>
    /// Eight directions 45 degrees apart, used to offset info texts.
    /// </summary>
    static public ChanceStruct<int> ammoTextAngles = new ChanceStruct<int>(new List<int>()
    {
        0,
        45,
        90,
        135,
        180,
        225,
        270,
        315
    }, true);

    protected float lifeReduceMulti = 1f;
    public bool unlimitedLife;

    //attract
    protected float attractDist = 80f;
    protected float attractStrength = 10f;
    public bool attracted;
    protected float attractSpeedIncrease;
    protected float startX; //for animation
    protected float startY; //from the above

    public bool canBePicked = true;

    protected float life;
    private float optimizationLife;
    public PickUp()
    {

    }
    public new void Construct()
    {
        Construct(0f, 0f, null, false);

        checkOnScreen = false;
        game.pickups.add(this);

    }

    public override void reset()
    {
        base.reset();

        alpha = 1f;

        this.attracted = false;
        this.life = 1f;

        attractSpeedIncrease = 0f;
        // For example, MAGNET_STRENGTH 2 gives 150, and attraction then starts at 0.6 of that,
        // which is 90 units.
        attractDist = 100f + 50f * (player.MAGNET_STRENGTH - 1f);
        attractStrength = 20f;

        canBePicked = true;
        optimizationLife = 0f;
    }
    protected void reduceLife()
    {
        if (!this.unlimitedLife && !this.attracted)
        {
            // Life starts at 1 and loses 0.2 per second at lifeReduceMulti 1, so an unattracted
            // pickup lasts 5 seconds. Attracted or unlimited pickups do not age.
            this.life -= this.lifeReduceMulti * 0.2f * this.timeElapsed;
        }

        if (this.attracted)
        {
            this.alpha = 1f;
        }

        // In the last quarter of life, alpha is life times 4 with a floor of 0.5; for example,
        // life 0.1 gives 0.5 rather than 0.4.
        if (this.life < 0.25f)
        {
            float alp = this.life * 4f;
            if (alp < 0.5f)
            {
                alp = 0.5f;
            }
            this.alpha = alp;
        }

        if (this.life < 0f)
        {
            this.kill();
        }

    }
    public void setPositionOfAmmo(float x, float y)
    {
        _x = x;
        _y = y;

        startX = _x;
        startY = _y;
    }

    protected void addAmmoText(string text)
    {
    }
    protected FadeText addInfoText(string text, bool addRandomOffset = false, float size = 18f, bool atPlayerMouse = false)
    {
        // Texts are pooled: each is constructed on first use and reset on every reuse.
        FadeText eFadeText = this.game.fadeTextEffects.recycleFromThis(Tags.CREATE_TEXT);
        if (!eFadeText._constructed)
        {
            eFadeText.Construct();
        }
        eFadeText.reset();
        eFadeText.text = text;
        eFadeText.size = size;
        float _xMp = this._x;
        float _yMp = this._y;
        if (atPlayerMouse)
        {
            _xMp = FlxG.mouse.x;
            _yMp = FlxG.mouse.y;
        }
        if (addRandomOffset)
        {
            // The optional offset is 8 to 16 units at one of the eight listed angles.
            float angle = PickUp.ammoTextAngles.getRndElement(true, false);
            float radius = 8f + UMath.random() * 8f;
            eFadeText._x = _xMp + lengthdir_x(radius, angle);
            eFadeText._y = _yMp + lengthdir_y(radius, angle);
        }
        else
        {
            eFadeText._x = _xMp;
            eFadeText._y = _yMp;
        }
        return eFadeText;
    }
    public override void update()
    {
        base.update();

        // This is checked first; once optimizationLife passes 10, the pickup is removed without
        // being attracted or collected.
        if (optimizationLife > 10)
        {
            kill();
            return;
        }
        // While canBePicked is false, the pickup neither moves nor ages.
        if (canBePicked)
        {

            float attractDists = this.attractDist;
            // Above magnet level 1, the range also grows by half the propeller's blown width.
            if (this.player.magnetLevel > 1)
            {
                attractDists += this.player.propeler.blowScaleX * this.player.propeler.width * 0.5f;
            }

            // Only reset clears attracted, so once the player has come near, the pickup keeps
            // following.
            if (this.attracted == false && distanceTo(this.player._x, this.player._y) < attractDists * 0.6f)
            {
                this.attracted = true;
                this.alpha = 1f;
            }

            if (this.attracted && this.player.isAlive)
            {
                // The extra speed grows by 10 per second up to 10, then by 2 per second. Each
                // frame the pickup moves 20 times elapsed time times (20 plus the extra), which is
                // 400 units per second at first.
                if (this.attractSpeedIncrease < 10f)
                {
                    this.attractSpeedIncrease += 10f * this.timeElapsed;
                }
                else
                {
                    this.attractSpeedIncrease += 2f * this.timeElapsed;
                }

                float angle = this.angleTowards(this.player._x, this.player._y);
                _x += 20f * this.timeElapsed * lengthdir_x(this.attractStrength + this.attractSpeedIncrease, angle);
                _y += 20f * this.timeElapsed * lengthdir_y(this.attractStrength + this.attractSpeedIncrease, angle);
                // Activation happens within 1.1 times (20 plus the extra speed), which is 22 units
                // at first.
                if (this.distanceTo(this.player._x, this.player._y) < (this.attractStrength + this.attractSpeedIncrease) * 1.1f)
                {
                    this.activate();
                }
            }
            else
            {
                // This branch also runs when the pickup is attracted but the player is dead; life
                // then holds steady because attracted blocks ageing.
                reduceLife();
            }

        }
    }

    /// <summary>
    /// By default activation only removes the pickup; the method is virtual so a derived pickup can
    /// add its own effect.
    /// </summary>
    protected virtual void activate()
    {
        this.kill();
    }
}
