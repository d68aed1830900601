/*
 * A shard sprite that falls 70 units per second while spinning and fades out over the later part
 * of its life. It leaves play once life passes maxLife, and CreateGroup must run before the static
 * group is used.
 */
using System.Collections.Generic;

public class AmmoShardFallEffect : FlxSprite
{
	private float life;

	private float maxLife = 2.4f;

	public FlxSprite levelSprite;

	public static FlxTypedGroupAmmoShardFallEffect group;

	public float startScale = 1.5f;

	public void Construct()
	{
		Construct(0f, 0f);
		loadGraphic(Data.instance.SpriteHUDComboShards, isAnimated: true);
		animation.add("empty", new List<int> { 0 });
		animation.add("normal", new List<int> { 1 });
		animation.add("empty_filled", new List<int> { 2 });
		animation.add("normal_filled", new List<int> { 3 });
		shakesOpposite = false;
	}

	public override void reset()
	{
		base.reset();
		life = 0f;
	}

	public override void update()
	{
		base.update();
		// Life grows by 2 per second, so a maxLife of 2.4 lasts 1.2 seconds, and fading starts at
		// 0.66 seconds.
		life += 2f * timeElapsed;
		y += 70f * timeElapsed;
		angularVelocity = 100f;
		alpha = scaleclamp(life, maxLife * 0.55f, maxLife, 1f, 0f);
		if (life > maxLife)
		{
			exists = false;
		}
	}

	public override void draw()
	{
		base.draw();
	}

	public static void CreateGroup()
	{
		group = FlxNew.Create<FlxTypedGroupAmmoShardFallEffect>();
		group.Construct();
	}
}
