/*
 * A display-only chopper sprite drawn with a shadow under it and a spinning rotor on top, both
 * switched to their second frame while overdrive is on. Construct must run before update or draw,
 * since it creates the shadow and rotor they use. Each update turns overdrive off again unless
 * wasAnyBulletNearby is true.
 */
using UnityEngine;
using System.Collections.Generic;

public class DummyPlayer : FlxSprite
{
	public DummyPropeller propeller;
	
	public DummyPlayer()
	{
	}
	
	public void Construct()
	{
		Construct(0, 0);
		
		loadGraphic(Data.instance.SpritePlayerChopper9);
		
		animation.add("0", new List<int>(){0},30,true);
		animation.add("1", new List<int>(){1},30,true);
		
		animation.play("0");
		
		shadowSprite = FlxNew.Create<FlxSprite>();
		
		shadowSprite.Construct (0, 0);
		
		shadowSprite.loadGraphic(Data.instance.SpritePlayerChopper9[2]);
		
		propeller = FlxNew.Create<DummyPropeller>();
		propeller.Construct();
	}
	
	public void activateOverdrive()
	{
		propeller.activateOverdrive = true;
		
		animation.play("1");
	}
	
	public void deactivateOverdrive()
	{
		propeller.activateOverdrive = false;
		
		animation.play("0");
	}
	
	public bool wasAnyBulletNearby = false;
	public override void update()
	{
		if(!wasAnyBulletNearby)
		{
			deactivateOverdrive();
		}

		base.update();
		
		propeller.update();
	}
	
	private FlxSprite shadowSprite;
	public override void draw()
	{
		// The shadow offset is a quarter of the height times the scale, capped at 7, plus 150 per
		// unit of scale above 1; e.g. height 20 at scale 1.2 gives 6 + 30 = 36.
		float positionalWeightHeight = (height * 0.25f) * scaleX;
		
		if(positionalWeightHeight > 7)
		{
			positionalWeightHeight = 7;
		}
		
		shadowSprite.x = x + positionalWeightHeight + ((scaleX - 1) * 150);
		shadowSprite.y = y + positionalWeightHeight + ((scaleY - 1) * 150);
		
		shadowSprite.alpha = 1 - ((scaleX - 1) / 3);
		
		shadowSprite.angle = angle;
		shadowSprite.scaleX = scaleX;
		shadowSprite.scaleY = scaleY;
		shadowSprite.alpha = alpha;
		
		shadowSprite.draw();
		
		base.draw();
		
		// The rotor copies the body's position just before drawing, so it follows the player
		// without moving on its own.
		propeller._x = _x;
		propeller._y = _y;
		propeller.draw();
	}
}
