/// <summary>
/// Player flak fragment, pooled in Game.flakBullets. No weapon here fires it.
/// </summary>
public class FlakBullet : PlayerBullet
{
}
