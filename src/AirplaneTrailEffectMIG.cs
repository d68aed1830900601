/// <summary>
/// The MIG's jet trail: the airplane trail with the MIG trail art. FlxTrail copies its art when it
/// is built, so the trail is built again after the art is switched.
/// </summary>
public class AirplaneTrailEffectMIG : AirplaneTrailEffect
{
    public new void Construct()
    {
        base.Construct();
        this.loadGraphic(Data.instance.SpriteAirplaneMIGTrailEffect, false, false, 0, 0);
        this.trail.destroy();
        this.trail = FlxNew.Create<FlxTrail>(false);
        this.trail.Construct(this, Data.instance.SpriteAirplaneMIGTrailEffect, 10, 0, 1f, 0f, 1f, 1f, 0f, -0.1f, BlendModes.BlendMode.NORMAL);
    }
}
