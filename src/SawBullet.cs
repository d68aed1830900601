/// <summary>
/// Player saw blade shot, pooled in Game.sawBullets. No weapon here fires it.
/// </summary>
public class SawBullet : PlayerBullet
{
}
