/// <summary>
/// Sprite seen only through an FlxTrail attached to itself. Construct builds the trail on this
/// sprite, and reset shrinks the sprite and flags the trail to be cleared. draw clears the trail
/// when flagged, then advances and renders it without calling the base draw.
/// </summary>
public class AirplaneTrailEffect : TrailEffect
{
    protected FlxTrail trail;
    protected bool resetTrail;

    public void Construct()
    {
        base.Construct();
        this.loadGraphic(Data.instance.SpriteAirplaneTrailEffect, false, false, 0, 0);
        this.trail = FlxNew.Create<FlxTrail>(false);
        this.trail.Construct(this, null, 10, 0, 1f, 0f, 1f, 1f, 0f, -0.1f, BlendModes.BlendMode.NORMAL);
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
        base.destroy();
    }

    public override void draw()
    {
        if(this.resetTrail)
        {
            this.resetTrail = false;
            this.trail.reset();
        }
        // The trail advances here, once per draw call, not in update.
        this.trail.update();
        this.trail.draw();
    }
}
