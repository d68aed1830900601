/// <summary>
/// Base for the player's projectiles. It marks them as player bullets when constructed, copies the
/// player's spread and super ammo state into isSpread and isSuper on each reset, and culls bullets
/// that go offscreen after every update.
/// </summary>
public class PlayerBullet : EnemyHitBullet
{
    protected int MIDDLE_SIDE;

    protected int LEFT_SIDE = 1;

    protected int RIGHT_SIDE = 2;

    public Weapon weapon;

    public int side;

    public bool isSpread;

    public bool isSuper;

    public PlayerBullet()
    {
    }

    public void Construct()
    {
        base.Construct();
        this.isPlayerBullet = true;
    }

    public override void reset()
    {
        base.reset();
        if (this.player != null)
        {
            this.isSpread = (this.player.spreadAmmo > 0f);
            this.isSuper = (this.player.superAmmo > 0f);
        }
        this.side = this.MIDDLE_SIDE;
    }

    public override void update()
    {
        base.update();
        this.killOffscreen(0);
    }
}
