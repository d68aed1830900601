/*
 * A text label on a panel: a background sprite sized to the text, a frame 2 units larger on every
 * side, and the text, all in one group. setText resizes and recenters the panels whenever the text
 * changes, and update pins them vertically to groupY each frame. Panel size is carried by scaleX
 * and scaleY, which setText sets directly in units.
 */
using UnityEngine;
using Flixel;

public class ResizableBackgroundWithText : FlxGroup
{
	public float groupY;
	public FlxSprite descriptionBKG;
	protected FlxSprite descriptionBKGFrame;
	public GameText descriptionText;
	protected float textHeight;

	public void Construct(float _x, float _y, string description, int size, uint _color, string font = "", string align = "center", float scrollFactor = 0)
	{
		base.Construct(0);
		// An empty font argument falls back to the default game font.
		if (font == string.Empty)
		{
			font = Data.FontBombard;
		}
		float textX = _x + 4f;
		float textY = _y + 4f;
		descriptionBKG = FlxNew.Create<FlxSprite>();
		descriptionBKG.Construct(2f, 2f);
		descriptionBKG.loadGraphic(Data.instance.SpriteDot261A14);
		descriptionBKG.checkOnScreen = false;
		descriptionBKGFrame = FlxNew.Create<FlxSprite>();
		descriptionBKGFrame.Construct();
		descriptionBKGFrame.loadGraphic(Data.instance.SpriteDotBlack);
		descriptionBKGFrame.checkOnScreen = false;
		descriptionText = FlxNew.CreateText<GameText>();
		descriptionText.Construct(textX, textY, 460f, description.ToUpper(), size, align, _color, font);
		descriptionText.blend = null;
		descriptionText.addFilter(4f, 90f, 0u, 1f, 0f, 0f, 1f);
		// The frame is added first, so it draws behind the background, which draws behind the
		// text.
		add(descriptionBKGFrame);
		add(descriptionBKG);
		add(descriptionText);
		setText(description.ToUpper());
		// Zero origins make the panels scale rightward and downward from their top-left corners.
		descriptionBKGFrame.originX = (descriptionBKGFrame.originY = (descriptionBKG.originX = (descriptionBKG.originY = 0f)));
		descriptionText.scrollFactorX = (descriptionText.scrollFactorY = (descriptionBKGFrame.scrollFactorX = (descriptionBKGFrame.scrollFactorY = (descriptionBKG.scrollFactorX = (descriptionBKG.scrollFactorY = scrollFactor)))));
	}

	public float getGroupHeight()
	{
		return descriptionBKGFrame.height * descriptionBKGFrame.scaleY;
	}

	public void setText(string t)
	{
		descriptionText.text = t.ToUpper();
		textHeight = descriptionText.textHeight;
		// Uses the narrower of the rendered text width and the text box width, so long text does
		// not stretch the panel past the box.
		float textWidth = UMath.min(descriptionText.textWidth, descriptionText.width);
		if (textWidth > 0f)
		{
			// Zero width leaves the previous horizontal scale in place.
			descriptionBKG.scaleX = textWidth + 16f;
		}
		descriptionBKG.scaleY = textHeight;
		// Centers the panel on FlxG.center; for example, text 100 wide gives scaleX 116 and x =
		// center − 58.
		descriptionBKG.x = FlxG.center - descriptionBKG.scaleX * 0.5f;
		descriptionBKGFrame.x = descriptionBKG.x - 2f;
		descriptionBKGFrame.y = descriptionBKG.y - 2f;
		descriptionBKGFrame.scaleX = descriptionBKG.scaleX + 4f;
		descriptionBKGFrame.scaleY = descriptionBKG.scaleY + 4f;
		descriptionText.width = descriptionBKG.scaleX - 6f;
		descriptionText.x = descriptionBKG.x + 3f;
		descriptionText.y = descriptionBKG.y + descriptionBKG.scaleY * 0.5f - textHeight * 0.5f;
		// Empty text collapses both panels to zero size, so only the empty text remains.
		if (t == string.Empty)
		{
			descriptionBKGFrame.scaleY = (descriptionBKGFrame.scaleX = (descriptionBKG.scaleY = (descriptionBKG.scaleX = 0f)));
		}
	}

	public float _x
	{
		set
		{
			descriptionBKG.x = value - descriptionBKG.scaleX * descriptionBKG.width * 0.5f;
			descriptionBKGFrame.x = descriptionBKG.x - 2f;
			descriptionText.x = descriptionBKG.x + 3f;
		}
	}

	public override void update()
	{
		// Runs before base.update so the children are moved into place before they update.
		descriptionBKG.y = groupY;
		descriptionBKGFrame.y = descriptionBKG.y - 2f;
		descriptionText.y = descriptionBKG.y + descriptionBKG.scaleY * 0.5f - textHeight * 0.5f;
		base.update();
	}
}
