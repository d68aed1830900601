/// <summary>
/// Orb that flies straight, speeding up, and hurts the player on overlap.
/// </summary>
public class Boss1BubbleAttack : Boss1Bubble
{
    public new void Construct()
    {
        base.Construct();
        // Very high health so this orb effectively only leaves by going off screen.
        startHealth = (health = 11111f * level.healthMulti * level.globalHealthMulti);
        deathName = "MANTICORE LIMB";
    }

    public override void reset()
    {
        base.reset();
        speed = 160f;
    }

    protected override void followParent()
    {
    }

    public override void update()
    {
        base.update();
        killOffscreen();
        setVelocity(speed, direction);
        // Starts at 160 and gains 400 per second.
        speed += 400f * timeElapsed;
        if (SATOverlap(player))
        {
            player.hurt(20f);
        }
    }
}
