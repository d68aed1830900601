/// <summary>
/// Propeller piece that drifts with the random motion from BulletHitEffect.reset and shrinks away
/// at 2.5 per second, lasting about 0.4 s.
/// </summary>
public class PropelerPieceDeflected : BulletHitEffect
{
    public void Construct()
    {
        base.Construct();
        this.loadGraphic(Data.instance.SpritePropelerPiece, false, false, 0, 0);
        this.shrinkSpeed = 2.5f;
    }

    public void ini(FlxSprite bullet)
    {
    }

    public override void reset()
    {
        base.reset();
        this.shrinkSpeed = 2.5f;
    }

    public override void update()
    {
        base.update();
    }
}
