/*
 * A sprite message shown above an ally for 1.5 seconds. turnON attaches it to a given ally. If it
 * was given null, draw picks a nearby existing ally and hides the message when there is none.
 */
using System.Xml.XPath;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using Rewired;
using UnityEngine;


public class SaveUsMSG : FlxSprite
{
	public void Construct()
	{
		Construct(0f, 0f, null, false);
		loadGraphic(Data.instance.SpriteSaveUsMsg, false, false, 0, 0);

		return;
	}

	public void turnON(Ally ally)
	{
		life = 0f;
		exists = true;
		this.ally = null;
		this.ally = ally;

		return;
	}

	public override void update()
	{
		base.update();
		life += timeElapsed;
		// life counts seconds since turnON; after 1.5 the message stops existing.
		if (life > 1.5f)
		{
			exists = false;
		}

		return;
	}

	public override void draw()
	{
		if (!exists)
		{
			return;
		}
		if (ally == null)
		{
			float nearestDistance = 1E+06f;
			Ally nearestAlly = null;
			for (int i = 0; i < game.allias.Count; i++)
			{
				Ally candidate = game.allias[i];
				if (candidate != null && candidate.exists)
				{
					float distance = distanceTo(candidate._x, candidate._y);
					// The loop breaks at the first ally closer than 100, so the chosen ally is the
					// first close one in list order, not the nearest.
					if (distance < 100f && nearestDistance > distance)
					{
						nearestAlly = null;
						nearestAlly = candidate;
						nearestDistance = distance;
						break;
					}
				}
			}
			this.ally = nearestAlly;
			if (this.ally == null)
			{
				exists = false;
			}
		}
		if (ally != null && ally.exists)
		{
			_x = ally._x;
			y = ally.y - height;
			base.draw();
		}

		return;
	}

	protected float life;

	protected Ally ally;
}
