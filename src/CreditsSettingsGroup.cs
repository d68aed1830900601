/*
 * Combines a name text and a description text into one clickable entry whose hover rectangle is
 * computed once in Construct; each update restyles both texts by hover state and calls the
 * callback on a press inside the rectangle.
 */
using System;
using Flixel;

public class CreditsSettingsGroup : FlxGroup
{
	protected Action onClickedCallback;

	protected CreditNameText creditsName;

	protected CreditDescriptionText creditsDescription;

	protected FlxRect overlapArea;

	public void Construct(CreditNameText creditsName, CreditDescriptionText creditsDescription, Action onClickedCallback = null)
	{
		Construct(0);
		this.creditsName = creditsName;
		this.creditsDescription = creditsDescription;
		this.onClickedCallback = onClickedCallback;
		@add(creditsName);
		@add(creditsDescription);
		// Uses the texts' positions and sizes at construction time, reaching 6 left and 4 up; a
		// name at (100, 200) gives an area starting at (94, 196).
		overlapArea = new FlxRect(creditsName.x - 6f, creditsName.y - 4f, UMath.max(creditsName.width, creditsDescription.width), creditsName.height + creditsDescription.height + 6f);
	}

	public override void destroy()
	{
		creditsName = null;
		creditsDescription = null;
		overlapArea = null;
		onClickedCallback = null;
		base.destroy();
	}

	public override void update()
	{
		// Without a callback the entry gets no hover styling or click handling.
		if (onClickedCallback == null)
		{
			base.update();
			return;
		}
		bool hovered = overlapArea.containsFlxPoint(FlxG.mouse.getScreenPosition());
		if (hovered)
		{
			// Both texts take the name's hover size, so the description's own size is overwritten
			// here.
			float sharedSize = (creditsName.size = creditsName.hoverSize);
			creditsDescription.size = sharedSize;
			creditsName.size = sharedSize;
			creditsName.color = creditsName.hoverColor;
			creditsDescription.color = creditsDescription.hoverColor;
			if (FlxG.mouse.justPressed)
			{
				onClickedCallback();
			}
		}
		else
		{
			float sharedSize = (creditsName.size = creditsName.normalSize);
			creditsDescription.size = sharedSize;
			creditsName.size = sharedSize;
			creditsName.color = creditsName.normalColor;
			creditsDescription.color = creditsDescription.normalColor;
		}
		base.update();
	}
}
