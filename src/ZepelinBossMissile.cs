/// <summary>
/// Homing missile of the zeppelin boss, held in its own static pool.
/// </summary>
public class ZepelinBossMissile : ZepelinMissile
{
	public static FlxTypedGroupZepelinBossMissile group;

	public void Construct()
	{
		base.Construct();
		loadGraphic(Data.instance.SpriteEnemyZepelinBossMissile);
		shadowSprite.loadGraphic(Data.instance.SpriteEnemyZepelinBossMissileShadow);
		damageOverlay.loadGraphic(Data.instance.SpriteEnemyZepelinBossMissileDamaged);
	}

	public static void CreateGroup()
	{
		group = FlxNew.Create<FlxTypedGroupZepelinBossMissile>();
		group.Construct();
	}
}
