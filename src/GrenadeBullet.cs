/// <summary>
/// Player grenade shot, pooled in Game.grenadeBullets. No weapon here fires it.
/// </summary>
public class GrenadeBullet : PlayerBullet
{
}
