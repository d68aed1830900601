/// <summary>
/// A plain sprite whose Construct forwards the position and optional graphic to the base sprite
/// unchanged.
/// </summary>
public class CompletedProgressIcon : FlxSprite
{
    public CompletedProgressIcon()
    {
    }

    public void Construct(float X = 0, float Y = 0, UnityEngine.Sprite SimpleGraphic = null, bool createSimpleGraphicsAtConstruct = false)
    {
        base.Construct(X, Y, SimpleGraphic, createSimpleGraphicsAtConstruct);
    }
}
