/// <summary>
/// Player helper drone, pooled in Game.dronBullets; the level's ending scene kills any left.
/// Nothing here launches one.
/// </summary>
public class Dron : PlayerBullet
{
}
