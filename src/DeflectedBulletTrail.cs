using System.Collections.Generic;

/// <summary>
/// The streak behind a deflected enemy bullet. The bullet places and draws it every frame of its
/// deflect fade; it draws fading, shrinking copies at its last six positions, then itself.
/// </summary>
public class DeflectedBulletTrail : Effect
{
    protected static int TRAIL_LENGTH = 6;

    public new void Construct()
    {
        base.Construct();
        this.oldPositions = new List<List<float>>();
        for(int i = 0; i < TRAIL_LENGTH; i++)
        {
            this.oldPositions.Add(new List<float>());
        }
    }

    public override void reset()
    {
        base.reset();
        // Emptied samples are skipped by drawBlurTrail, so a reused trail does not streak from the
        // previous bullet's positions.
        for(int i = 0; i < this.oldPositions.Count; i++)
        {
            this.oldPositions[i].Clear();
        }
        this.takeNewPositionTimer = 0f;
    }

    public override void draw()
    {
        // The copies start at 60% of the bullet's current alpha, so the streak fades with it.
        this.drawBlurTrail(1, 0.6f * this.alpha, 0.1f, 0.1f, 0.1f);
        base.draw();
    }
}
