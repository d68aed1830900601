/// <summary>
/// Player propeller shot, pooled in Game.propelerBullets. No weapon here fires it.
/// </summary>
public class PropelerBullet : PlayerBullet
{
}
