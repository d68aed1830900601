/*
 * Builds a three-layer panel of highlight, frame and text background, added in that order, and
 * keeps the layers aligned. The x and y setters place the frame and text panel at fixed pixel
 * offsets from the highlight. The scale setters size the text panel first and derive the frame and
 * highlight scales, so each outer layer wraps the inner one with a fixed margin. Construct must
 * run before any position or scale is set, because those setters use all three sprites.
 */
using UnityEngine;
using Flixel;

public class GoalTextResizableBKG : FlxGroup
{
    public FlxSprite highlightBKG;
    public FlxSprite frameBackground;
    public FlxSprite textBackground;

    /// <summary>
    /// Extra height added to the scaled text panel when scaleY sizes the frame vertically.
    /// </summary>
    float _textBackgroundOffset = 120;
    /// <summary>
    /// Multiplies the horizontal margins in scaleX: 9.5 per side for the frame and 8 in total for
    /// the highlight.
    /// </summary>
    float _textFrameMultiplier = 1;

    public float _x;
    public float _y;


    float _scaleX = 1;
    float _scaleY = 1;

    public float textBackgroundOffset
    {
        get { return _textBackgroundOffset; }
        set { _textBackgroundOffset = value; }
    }

    public float textFrameMultiplier
    {
        get { return _textFrameMultiplier; }
        set { _textFrameMultiplier = value; }
    }

    public void Construct()
    {
        Construct(0);

        this.scrollFactorX = this.scrollFactorY = 0;

        //Create highlight
        this.highlightBKG = FlxNew.Create<FlxSprite>();
        this.highlightBKG.Construct(0, 0);
        this.highlightBKG.loadGraphic(Data.instance.SpriteGoalTextBKG_1);
        this.add(highlightBKG);

        //Create frame
        this.frameBackground = FlxNew.Create<FlxSprite>();
        this.frameBackground.Construct(0, 0);
        this.frameBackground.loadGraphic(Data.instance.SpriteGoalTextBKG_2);
        this.add(frameBackground);

        //Create text BKG
        this.textBackground = FlxNew.Create<FlxSprite>();
        this.textBackground.Construct(0, 0);
        this.textBackground.loadGraphic(Data.instance.SpriteGoalTextBKG_3);
        this.add(textBackground);

        // Assigning through the setters makes the frame and text panel take their offsets from the
        // highlight straight away.
        x = FlxG.center;
        y = FlxG.center - 60.0f;

        // A zero Y origin on all three layers lets vertical scaling grow each sprite from its top
        // edge, so the fixed vertical offsets stay valid at any scaleY.
        textBackground.originY = frameBackground.originY = highlightBKG.originY = 0;

        // Runs both scale setters once, so the frame and highlight are stretched to wrap the text
        // panel before anything is drawn.
        scaleY = scaleX = 1;
    }

    public float x
    {
        get { return this._x; }
        set
        {
            _x = value;

            // Only the highlight takes the raw value. The frame and text panel are then placed 4
            // and 13 pixels from the highlight's resulting x.
            highlightBKG._x = value;
            frameBackground.x = highlightBKG.x + 4;
            textBackground.x = highlightBKG.x + 13;
        }
    }

    public float y
    {
        get { return this._y; }
        set
        {
            _y = value;

            highlightBKG._y = value;
            frameBackground.y = highlightBKG.y + 3;
            textBackground.y = highlightBKG.y + 18;
        }
    }

    public float scaleX
    {
        get { return this._scaleX; }
        set
        {
            textBackground.scaleX = value;
            // The code treats width as the unscaled size. For example, a 200-wide panel at scale 1
            // with multiplier 1 needs 200 + 19 = 219, so a 210-wide frame gets 219/210 ≈ 1.043.
            // The highlight then covers 219 + 8 = 227.
            float scaledWidth = textBackground.scaleX * textBackground.width + textFrameMultiplier * 9.5f * 2;
            frameBackground.scaleX = scaledWidth / frameBackground.width;

            scaledWidth = frameBackground.scaleX * frameBackground.width + textFrameMultiplier * 8;
            highlightBKG.scaleX = scaledWidth / highlightBKG.width;

            this._scaleX = value;
        }
    }

    public float scaleY
    {
        get { return this._scaleY; }
        set
        {
            textBackground.scaleY = value;
            // For example, a 100-tall panel at scale 1 with the default offset of 120 makes the
            // frame cover 220. The highlight then covers 226.
            float scaledHeight = textBackground.scaleY * textBackground.height + textBackgroundOffset;
            frameBackground.scaleY = scaledHeight / frameBackground.height;

            scaledHeight = frameBackground.scaleY * frameBackground.height + 6;
            highlightBKG.scaleY = scaledHeight / highlightBKG.height;

            this._scaleY = value;
        }
    }
}
