/// <summary>
/// Additively blended glow sprite for the player. Construct loads its image, and draw only defers
/// to Effect.
/// </summary>
public class PlayerSpecialGlow : Effect
{
    private float time;
    private bool isIncreasing;
    private float duration = 0.4f;

    public void Construct()
    {
        base.Construct();
        this.loadGraphic(Data.instance.SpritePlayerSpecialGlow, false, false, 0, 0);
        this.blend = BlendModes.BlendMode.ADD;
    }

    public override void draw()
    {
        base.draw();
    }
}
