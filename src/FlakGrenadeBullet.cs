/// <summary>
/// Player flak grenade shot, pooled in Game.flakGrenadeBullets. No weapon here fires it.
/// </summary>
public class FlakGrenadeBullet : PlayerBullet
{
}
