using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The row of combo shards under the HUD's power-up frame. A power-up is released when the combo
/// passes 12 (Level.addCombo), so there are 12 shards: notify fills one per combo point and pops a
/// grow effect on each newly filled shard, and activate, called as the power-up is released, drops
/// every filled shard as a falling effect. Shards use the "normal" frames once the player has a
/// power-up to win, and the "empty" frames before that.
/// </summary>
public class ComboShardsGroup : FlxGroup
{
	public static int SHARDS_COUNT = 12;

	private List<FlxSprite> shards;
	private int filledCount;

	public new void Construct()
	{
		base.Construct(0);
		shards = new List<FlxSprite>();
		FlxSprite frame = game.menu.framePowerUp;
		for (int i = 0; i < SHARDS_COUNT; i++)
		{
			FlxSprite shard = FlxNew.Create<FlxSprite>(false);
			shard.Construct(0, 0);
			shard.loadGraphic(Data.instance.SpriteHUDComboShards, true);
			shard.animation.add("empty", new List<int> { 0 });
			shard.animation.add("normal", new List<int> { 1 });
			shard.animation.add("empty_filled", new List<int> { 2 });
			shard.animation.add("normal_filled", new List<int> { 3 });
			shard.shakesOpposite = false;
			// Spread evenly across the frame's width, just below it.
			shard._x = frame.x + (i + 0.5f) * frame.width * frame.scaleX / SHARDS_COUNT;
			shard.y = frame.y + frame.height * frame.scaleY + 4;
			add(shard);
			shards.Add(shard);
		}
		notify(0);
	}

	private string shardStyle()
	{
		return player.unlockedPowerupsList.Count > 0 ? "normal" : "empty";
	}

	public void notify(int combo)
	{
		int count = Mathf.Min(combo, SHARDS_COUNT);
		string style = shardStyle();
		for (int i = 0; i < shards.Count; i++)
		{
			if (i < count)
			{
				shards[i].animation.play(style + "_filled");
				if (i >= filledCount)
				{
					ComboShardGrowEffect effect = ComboShardGrowEffect.group.recycleFromThis();
					if (!effect._constructed)
					{
						effect.Construct();
					}
					effect.reset();
					effect._x = shards[i]._x;
					effect._y = shards[i]._y;
					effect.animation.play(style + "_filled");
				}
			}
			else
			{
				shards[i].animation.play(style);
			}
		}
		filledCount = count;
	}

	public void activate()
	{
		string style = shardStyle();
		for (int i = 0; i < filledCount; i++)
		{
			AmmoShardFallEffect effect = AmmoShardFallEffect.group.recycleFromThis();
			if (!effect._constructed)
			{
				effect.Construct();
			}
			effect.reset();
			effect._x = shards[i]._x;
			effect._y = shards[i]._y;
			effect.scaleX = effect.scaleY = effect.startScale;
			effect.animation.play(style + "_filled");
		}
	}
}
