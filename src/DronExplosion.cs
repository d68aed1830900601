/// <summary>
/// The blast of an exploding player drone: a small nuke explosion that spares the player. Callers
/// place it after reset and may resize it with setExplosionSizeAndSpeed.
/// </summary>
public class DronExplosion : NukeExplosion
{
    public new void Construct()
    {
        base.Construct();
        this.deathName = "DRONE EXPLOSION";
    }

    public override void reset()
    {
        base.reset();
        this.damagesPlayer = false;
        this.enemyDamage = 40f;
        this.setExplosionSizeAndSpeed(0.5f, 4f, 4f);
    }
}
