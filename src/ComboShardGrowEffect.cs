/*
 * A shard sprite that grows from startScale to startScale + 2 while fading out over the later part
 * of its life. It leaves play once life passes maxLife.
 */
using System.Collections.Generic;

public class ComboShardGrowEffect : FlxSprite
{
	private float life;

	private float maxLife = 2.4f;

	public static FlxTypedGroupComboShardGrowEffect group;

	public float startScale = 1f;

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
		// Life grows by 4 per second here, so the 2.4 maxLife lasts 0.6 seconds and fading begins
		// after about 0.33 seconds.
		life += 4f * timeElapsed;
		scaleX = (scaleY = scaleclamp(life, 0f, maxLife, startScale, startScale + 2f));
		alpha = scaleclamp(life, maxLife * 0.55f, maxLife, 1f, 0f);
		if (life > maxLife)
		{
			exists = false;
		}
	}

	public static void CreateGroup()
	{
		group = FlxNew.Create<FlxTypedGroupComboShardGrowEffect>();
		group.Construct();
	}
}
