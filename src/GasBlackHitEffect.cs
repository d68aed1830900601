/// <summary>
/// Black gas puff backed by its own static pool. CreateGroup must run before spawn. spawn recycles
/// a puff, constructs it on first use, resets it and places it. create forwards to spawn, so
/// GasHitEffect.update keeps trailing black puffs.
/// </summary>
public class GasBlackHitEffect : GasHitEffect
{
    public static FlxTypedGroupGasBlackHitEffect group;

    public void Construct()
    {
        base.Construct();
        this.loadGraphic(Data.instance.SpriteGasBlackHitEffect, false, false, 0, 0);
    }

    public static new void CreateGroup()
    {
        GasBlackHitEffect.group = FlxNew.Create<FlxTypedGroupGasBlackHitEffect>(false);
        if(!GasBlackHitEffect.group._constructed)
        {
            GasBlackHitEffect.group.Construct(0);
        }
        GasBlackHitEffect.group.Construct(0);
    }

    public new static GasBlackHitEffect spawn(float centerX, float centerY)
    {
        GasBlackHitEffect gasBlackHitEffect = GasBlackHitEffect.group.recycleFromThis(0);
        if(!gasBlackHitEffect._constructed)
        {
            gasBlackHitEffect.Construct();
        }
        gasBlackHitEffect.reset();
        // The position is set after reset, which parks the puff at -300.
        gasBlackHitEffect._x = centerX;
        gasBlackHitEffect._y = centerY;
        return gasBlackHitEffect;
    }

    public override GasHitEffect create(float centerX, float centerY)
    {
        return GasBlackHitEffect.spawn(centerX, centerY);
    }
}
