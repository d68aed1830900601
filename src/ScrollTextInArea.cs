/*
 * A text block that slides vertically toward targetY at 200 units per second. A click in a fixed
 * right-hand screen region moves that target, within limits set by how far the text overflows 90
 * units of height.
 */
using UnityEngine;
using Flixel;

public class ScrollTextInArea : GameText
{
	protected int areaWidth;

	protected int areaHeight;

	public float startY;

	protected FlxRect alphaMaskRect;

	protected bool isSet;

	public float targetY;

	public void Construct(float x, float y, int areaWidth, int areaHeight, int size, string alignment, uint color)
	{
		base.Construct(x, y, areaWidth, string.Empty, size, alignment, color);
		startY = y;
		this.areaHeight = areaHeight;
		alphaMaskRect = new FlxRect(0f, 0f, areaWidth, areaHeight);
	}

	public override string text
	{
		get
		{
			return textField.text;
		}
		set
		{
			textField.text = value;
			areaHeight = (int)textHeight;
			alphaMaskRect = new FlxRect(0f, 0f, areaWidth, areaHeight);
			isSet = false;
			// Reassigns the position to itself after the text changes.
			x = x;
			y = y;
		}
	}

	public override void draw()
	{
		// Clicks count only with the mouse x past 416 and y between 366 and 482, and only when the
		// text is over 90 tall.
		if (FlxG.mouse.x > 416f && FlxG.mouse.y > 366f && FlxG.mouse.y < 482f && textHeight > 90f && FlxG.mouse.justPressed)
		{
			// The click's y maps from 366–482 onto −100 to 100, then is halved and flipped. A
			// click at y 366 moves the target down by 50; one at y 482 moves it up by 50.
			float scrollAmount = scaleclamp(FlxG.mouse.y, 366f, 482f, 0f, 200f) - 100f;
			scrollAmount *= -0.5f;
			targetY += scrollAmount;
			// Keeps the target between startY and startY minus the text's height beyond 90.
			if (targetY > startY)
			{
				targetY = startY;
			}
			if (targetY < startY - (textHeight - 90f))
			{
				targetY = startY - (textHeight - 90f);
			}
		}
		if (y < targetY)
		{
			y += 200f * timeElapsed;
			if (y > targetY)
			{
				y = targetY;
			}
		}
		if (y > targetY)
		{
			y -= 200f * timeElapsed;
			if (y < targetY)
			{
				y = targetY;
			}
		}
		base.draw();
	}
}
