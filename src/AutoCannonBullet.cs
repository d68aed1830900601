/// <summary>
/// Player auto-cannon shell, pooled in Game.autoCannonBullets. No weapon here fires it.
/// </summary>
public class AutoCannonBullet : PlayerBullet
{
}
