/// <summary>
/// Poison gas puff with a static pool of its own. CreateGroup has to run first. spawn recycles a
/// puff, constructs it when it is new, resets and positions it. The create override lets
/// GasHitEffect.update chain further poison puffs.
/// </summary>
public class GasPoisonHitEffect : GasHitEffect
{
    public static FlxTypedGroupGasPoisonHitEffect group;

    public void Construct()
    {
        base.Construct();
        this.loadGraphic(Data.instance.SpriteGasPoisonHitEffect, false, false, 0, 0);
    }

    public static new void CreateGroup()
    {
        GasPoisonHitEffect.group = FlxNew.Create<FlxTypedGroupGasPoisonHitEffect>(false);
        if(!GasPoisonHitEffect.group._constructed)
        {
            GasPoisonHitEffect.group.Construct(0);
        }
        GasPoisonHitEffect.group.Construct(0);
    }

    public new static GasPoisonHitEffect spawn(float centerX, float centerY)
    {
        GasPoisonHitEffect gasPoisonHitEffect = GasPoisonHitEffect.group.recycleFromThis(0);
        if(!gasPoisonHitEffect._constructed)
        {
            gasPoisonHitEffect.Construct();
        }
        gasPoisonHitEffect.reset();
        gasPoisonHitEffect._x = centerX;
        // Placed after reset, because reset moves the puff to -300.
        gasPoisonHitEffect._y = centerY;
        return gasPoisonHitEffect;
    }

    public override GasHitEffect create(float centerX, float centerY)
    {
        return GasPoisonHitEffect.spawn(centerX, centerY);
    }
}
