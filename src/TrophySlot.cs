/*
 * Shows a trophy slot: a frame whose animation frame shows selection, a slot graphic fitted inside
 * the frame, the trophy on top, and a success or failure mark added later. The x, y and scale
 * setters cascade from the frame through slot, trophy and mark so every part stays aligned.
 * addTrophySlotAnimation drops the trophy in from ten times its size with a DOTween sequence,
 * drawing it on top while it falls. When the drop ends, the slot adds the success mark, kills the
 * sequence, calls the caller's callback and shakes the camera.
 */
using UnityEngine;
using Flixel;
using DG.Tweening;
using System;
using System.Collections.Generic;

public class TrophySlot : FlxGroup
{
    public FlxSprite frame;
    FlxSprite slot;
    public FlxSprite trophy;
    FlxSprite greenCheckmark;

    /// <summary>
    /// Copied from Construct's arguments. Within Construct, only isAlreadyUnlocked and
    /// isCurrentlySelected change what gets built.
    /// </summary>
    public bool isUnlocking;
    public bool isAlreadyUnlocked;
    public bool isCurrentlySelected;
    public bool isNextTarget;

    /// <summary>
    /// Holds the drop animation, which is killed in its own final callback.
    /// </summary>
    Sequence textSequence;
    /// <summary>
    /// Invoked directly when the drop finishes, so addTrophySlotAnimation needs a non-null
    /// callback.
    /// </summary>
    Action onFinishedCallback;

    public void Construct(Sprite trophySlotSprite, Sprite trophySprite, bool isAlreadyUnlocked, bool isUnlocking, bool isCurrentlySelected, bool isNextTarget)
    {
        Construct(0);

        this.isAlreadyUnlocked = isAlreadyUnlocked;
        this.isUnlocking = isUnlocking;
        this.isCurrentlySelected = isCurrentlySelected;
        this.isNextTarget = isNextTarget;

        // Frame

        frame = FlxNew.Create<FlxSprite>();
        frame.Construct(0, 0);
        frame.loadGraphic(Data.instance.SpriteTrophySlotFrame);
        this.add(frame);
        // Two one-frame looping animations show frame 0 or frame 1 of the frame sheet. Frame 1 is
        // used when the slot is selected.
        frame.animation.add("0", new List<int>(new int[1] { 0}), 30, true);
        frame.animation.add("1", new List<int>(new int[1] { 1}), 30, true);

        if (isCurrentlySelected)
            frame.animation.play("1");
        else
            frame.animation.play("0");

        // Trophy Slot
        slot = FlxNew.Create<FlxSprite>();
        slot.Construct(0, 0);
        slot.loadGraphic(trophySlotSprite);
        this.add(slot);

        trophy = FlxNew.Create<FlxSprite>();
        trophy.Construct(0, 0);
        trophy.loadGraphic(trophySprite);
        this.add(trophy);
        // A trophy that is not yet unlocked is still built and scaled, but stays hidden until
        // addTrophySlotAnimation sets exists.
        if (!isAlreadyUnlocked)
        {
            trophy.exists = false;
        }

        // Fits the slot 18 pixels narrower than the frame and keeps its proportions. For example,
        // a 120-wide frame and a 51-wide slot give (120 - 18)/51 = 2.
        slot.scaleX = (frame.width - 18) / slot.width;
        slot.scaleY = slot.scaleX;

        // The trophy takes the slot's factor so both graphics scale together.
        trophy.scaleX = slot.scaleX;
        trophy.scaleY = slot.scaleY;

        if (isAlreadyUnlocked)
        {
            // An already-unlocked slot shows the success mark from the start.
            addFinishedCheckmark(true);
        }

        frame.shakesOpposite = false;
        slot.shakesOpposite = false;
        trophy.shakesOpposite = false;
    }

    public void addTrophySlotAnimation(Action onFinishedCallback)
    {
        this.onFinishedCallback = onFinishedCallback;

        trophy.exists = true;

        float offset = 0;
        // The tweens below start from finalX/finalY and end at startX/startY. With offset 0, the
        // trophy starts at the frame's _x and _y minus half its own size.
        float finalX = frame._x + offset - trophy.width / 2;
        float finalY = frame._y - offset - trophy.height / 2;

        // Aligning _x and _y with the frame and then reading x and y gives the landing point.
        trophy._x = frame._x;
        trophy._y = frame._y;

        float startX = trophy.x;
        float startY = trophy.y;
        float startScale = 10;

        // Saves the fitted scale before the trophy is blown up to 10, so the tween can return to
        // it.
        float endTrophyScaleX = trophy.scaleX;

        // Snaps to the starting pose at once, so the first drawn frame already shows the large
        // trophy.
        trophy.x = finalX;
        trophy.y = finalY;
        trophy.scaleX = trophy.scaleY = startScale;

        float animationTimeDelay = 0.48f;


        // The four tweens are joined and run together for 0.48 seconds with InQuad easing, so the
        // trophy starts slowly and speeds up as it lands.
        textSequence = DOTween.Sequence();
        textSequence.Append(DOTween.To((float newX) =>
                {
                    trophy.x = newX;
                },
                finalX,
                startX,
                animationTimeDelay)
            .SetEase(Ease.InQuad));

        textSequence.Join(DOTween.To((float newX) =>
            {
                trophy.y = newX;
            },
            finalY,
            startY, 
            animationTimeDelay)
            .SetEase(Ease.InQuad));

        textSequence.Join(DOTween.To((float newX) =>
            {
                trophy.scaleX = newX;
            },
            startScale,
            endTrophyScaleX, 
            animationTimeDelay)
            .SetEase(Ease.InQuad));
        
        // Both axes end at the saved X scale.
        textSequence.Join(DOTween.To((float newX) =>
            {
                trophy.scaleY = newX;
            },
            startScale, 
            endTrophyScaleX, 
            animationTimeDelay)
            .SetEase(Ease.InQuad));


        // Drawn above other layers during the fall, and removed from that list in the finish
        // callback.
        FlxG.state.addToTopDrawingList(trophy);

        // Fires after the joined tweens have all finished.
        textSequence.AppendCallback(onTrophyFallingAnimationFinished);

        textSequence.Play();
    }

    /// <summary>
    /// Each call creates and adds a new mark sprite. won picks the success graphic, otherwise the
    /// failure one.
    /// </summary>
    public void addFinishedCheckmark(bool won)
    {
        greenCheckmark = FlxNew.Create<FlxSprite>();
        greenCheckmark.Construct(0, 0);
        if (won)
        {
            greenCheckmark.loadGraphic(Data.instance.SpriteTrophyMarkSuccess);
        }
        else
        {
            greenCheckmark.loadGraphic(Data.instance.SpriteTrophyMarkFailed);
        }
        this.add(greenCheckmark);
        greenCheckmark.shakesOpposite = false;

        // Re-running the setters with the current values places the new mark on the trophy.
        x = x;
        y = y;
    }

    void onTrophyFallingAnimationFinished()
    {
        // Steps run in order: stop drawing the trophy on top, add the success mark, kill the
        // sequence, notify the caller, then shake the camera.
        FlxG.state.removeFromTopDrawingList(trophy);

        addFinishedCheckmark(true);

        textSequence.Kill(true);

        onFinishedCallback();

        // Shakes the camera with intensity 0.05 for 0.5 seconds.
        FlxG.camera.shake(0.05f, 0.5f);
    }

    float _x;
    public float x
    {
        get { return this._x; }
        set
        {
            _x = value;

            // Only the frame takes the raw value. Slot, trophy and mark then copy _x down the
            // chain, so they share the frame's _x.
            frame.x = _x;
            slot._x = frame._x;
            trophy._x = slot._x;
            if (greenCheckmark != null)
            {
                greenCheckmark._x = trophy._x;
            }
        }
    }

    float _y;
    public float y
    {
        get { return this._y; }
        set
        {
            _y = value;

            // The same chain vertically: frame, then slot, trophy and the mark if present.
            frame.y = _y;
            slot._y = frame._y;
            trophy._y = slot._y;
            if (greenCheckmark != null)
            {
                greenCheckmark._y = trophy._y;
            }
        }
    }

    /// <summary>
    /// Width and height report the frame alone.
    /// </summary>
    public float width
    {
        get
        {
            return frame.width;
        }
    }

    public float height
    {
        get
        {
            return frame.height;
        }
    }

    float _scaleX;
    public float scaleX
    {
        get { return this._scaleX; }
        set
        {

            this._scaleX = value;

            // Every part gets the same value. This overwrites the fit-to-frame scale that
            // Construct gave the slot and trophy, so setting 1 shows the slot at its native size.
            frame.scaleX = value;
            slot.scaleX = value;
            trophy.scaleX = value;

            if(greenCheckmark != null)
            {
                greenCheckmark.scaleX = value;
            }
        }

    }

    float _scaleY;
    public float scaleY
    {
        get { return this._scaleY; }
        set
        {

            this._scaleY = value;

            frame.scaleY = value;
            slot.scaleY = value;
            trophy.scaleY = value;

            if (greenCheckmark != null)
            {
                greenCheckmark.scaleY = value;
            }
        }

    }

    public override void update()
    {
        base.update();
    }
}
