/// <summary>
/// Player mine shot, pooled in Game.mineExplodeBullets. No weapon here fires it.
/// </summary>
public class MineBullet : PlayerBullet
{
}
