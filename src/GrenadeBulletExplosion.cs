/// <summary>
/// The blast of a player grenade: a mid-sized nuke explosion that spares the player. Callers place
/// it after reset and may resize it with setExplosionSizeAndSpeed.
/// </summary>
public class GrenadeBulletExplosion : NukeExplosion
{
    public new void Construct()
    {
        base.Construct();
        this.deathName = "GRENADE EXPLOSION";
    }

    public override void reset()
    {
        base.reset();
        this.damagesPlayer = false;
        this.enemyDamage = 60f;
        this.setExplosionSizeAndSpeed(0.7f, 4f, 4f);
    }
}
