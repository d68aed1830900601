/// <summary>
/// Fire gas puff drawn from its own static pool, which CreateGroup sets up and spawn needs. spawn
/// reuses or builds a puff, resets it and places it. create routes GasHitEffect.update's child
/// spawning back into this fire pool.
/// </summary>
public class GasFireHitEffect : GasHitEffect
{
    public static FlxTypedGroupGasFireHitEffect group;

    public void Construct()
    {
        base.Construct();
        this.loadGraphic(Data.instance.SpriteGasFireHitEffect, false, false, 0, 0);
    }

    public static new void CreateGroup()
    {
        GasFireHitEffect.group = FlxNew.Create<FlxTypedGroupGasFireHitEffect>(false);
        if(!GasFireHitEffect.group._constructed)
        {
            GasFireHitEffect.group.Construct(0);
        }
        GasFireHitEffect.group.Construct(0);
    }

    public new static GasFireHitEffect spawn(float centerX, float centerY)
    {
        GasFireHitEffect gasFireHitEffect = GasFireHitEffect.group.recycleFromThis(0);
        if(!gasFireHitEffect._constructed)
        {
            gasFireHitEffect.Construct();
        }
        gasFireHitEffect.reset();
        // The position is set after reset, which otherwise leaves the puff at -300 for update to
        // hide.
        gasFireHitEffect._x = centerX;
        gasFireHitEffect._y = centerY;
        return gasFireHitEffect;
    }

    public override GasHitEffect create(float centerX, float centerY)
    {
        return GasFireHitEffect.spawn(centerX, centerY);
    }
}
