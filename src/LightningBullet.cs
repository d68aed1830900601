/// <summary>
/// Player lightning shot, pooled in Game.lightningBullets. No weapon here fires it.
/// </summary>
public class LightningBullet : PlayerBullet
{
}
