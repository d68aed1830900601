/// <summary>
/// Player flame shot, pooled in Game.flameBullets. No weapon here fires it.
/// </summary>
public class FlameBullet : PlayerBullet
{
}
