/*
 * Lock-breaking effect: four lock fragments are placed at fixed offsets from x, y, and each one
 * moves with a velocity from its angle towards the lock centre plus gravity. After 0.25 seconds
 * the group hides itself and its pieces, calls onFinished and plays the lock-parts sound.
 */
using System.Collections.Generic;
using UnityEngine;

public class LockExplosionAnimation : FlxGroup
{
	private float lockCenterX;
	private float lockCenterY;
	private float life = 0;
	System.Action onFinished;

	private List<LockPiece> lockPieces;

	public void Construct(float x, float y, float lockCenterX, float lockCenterY, System.Action onFinished)
	{
		base.Construct(0);

		this.onFinished = onFinished;

		this.lockCenterX = lockCenterX;
		this.lockCenterY = lockCenterY;

		lockPieces = new List<LockPiece>();
		// The offsets are fixed pixel positions of each fragment within the lock image.
		addLockPiece(Data.instance.SpriteNewLockPiece1, x, y, 0, 0);
		addLockPiece(Data.instance.SpriteNewLockPiece2, x, y, 81, 0);
		addLockPiece(Data.instance.SpriteNewLockPiece3, x, y, 0, 144);
		addLockPiece(Data.instance.SpriteNewLockPiece4, x, y, 67, 180);
	}

	private void addLockPiece(Sprite sprite, float x, float y, float offsetX, float offsetY)
	{
		LockPiece lockPiece = FlxNew.Create<LockPiece>();
		lockPiece.Construct(x + offsetX, y + offsetY, sprite, lockCenterX, lockCenterY);
		add(lockPiece);
		lockPieces.Add(lockPiece);
	}

	public override void update()
	{
		base.update();

		life += timeElapsed;
		// The exists test makes the finish run once, because later updates see exists as false.
		if (life > 0.25f && exists)
		{
			exists = false;
			onFinished.Invoke();
			SFX.MissionLockPartsFlyingDownOrDisappearing();

			foreach(LockPiece p in lockPieces ){
				p.exists = false;
			}
		}
	}
}

public class LockPiece : FlxSprite
{
	private float lockCenterX;
	private float lockCenterY;
	private Point vel = new Point(0,0);

	public void Construct(float x, float y, Sprite sprite, float lockCenterX, float lockCenterY)
	{
		Construct(0, 0);
		loadGraphic(sprite);
		this.x = x;
		this.y = y;
		this.lockCenterX = lockCenterX;
		this.lockCenterY = lockCenterY;
		init();
	}

	private void init()
	{
		// Horizontal speed is 23 and vertical speed 10, scaled by the angle's cosine and sine. The
		// minus 5 gives an upward kick, since Flixel's y grows downward.
		float ang = angleTowards(lockCenterX, lockCenterY);
		vel.x = Mathf.Cos(ang) * 23;
		vel.y = Mathf.Sin(ang) * 10 - 5;
		vel.x *= 1;
		vel.y *= 1;
	}

	public override void update()
	{
		// Multiplying by timeElapsed*60 applies these steps as if once per frame at 60 fps. The x
		// speed loses 3% per such frame, y gains 1 as gravity, and rotation follows half the
		// horizontal speed.
		x += vel.x * timeElapsed * 60;
		vel.x += -vel.x * 0.03f * timeElapsed * 60;

		y += vel.y * timeElapsed * 60;
		angle += vel.x / 2 * timeElapsed * 60;

		vel.y += 1 * timeElapsed * 60;

		base.update();
	}
}
