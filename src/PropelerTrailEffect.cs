/// <summary>
/// Shows the propeller trail image only through an FlxTrail built on this sprite. reset sets a 0.5
/// by 0.6 scale and marks the trail for clearing. draw clears the trail once when marked, then
/// updates and draws it; the base draw is not called.
/// </summary>
public class PropelerTrailEffect : TrailEffect
{
    protected FlxTrail trail;
    protected bool resetTrail;

    public void Construct()
    {
        base.Construct();
        this.loadGraphic(Data.instance.SpritePropelerTrailEffect, false, false, 0, 0);
        this.trail = FlxNew.Create<FlxTrail>(false);
        this.trail.Construct(this, null, 8, 0, 1f, 0f, 1f, 1f, 0f, -0.125f, BlendModes.BlendMode.NORMAL);
    }

    public override void reset()
    {
        base.reset();
        this.scaleY = 0.6f;
        this.scaleX = 0.5f;
        this.resetTrail = true;
    }

    public override void destroy()
    {
        if(this.trail != null)
        {
            this.trail.destroy();
        }
        this.trail = null;
        // The trail is destroyed before the base teardown and the field is nulled.
        base.destroy();
    }

    public override void draw()
    {
        if(this.resetTrail)
        {
            this.resetTrail = false;
            this.trail.reset();
        }
        this.trail.update();
        this.trail.draw();
    }
}
