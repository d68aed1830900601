using System.Collections.Generic;

/// <summary>
/// The wake under a tank: an animated sprite ("0" loops all frames) that its tank places, turns,
/// pauses and resumes with its own movement.
/// </summary>
public class BasicTankWaterTrail : Effect
{
    public new void Construct()
    {
        base.Construct();
        this.loadGraphic(Data.instance.SpriteBasicTankWaterTrail, true, false, 0, 0);
        List<int> frames = new List<int>();
        for(int i = 0; i < Data.instance.SpriteBasicTankWaterTrail.Length; i++)
        {
            frames.Add(i);
        }
        this.animation.add("0", frames, 20, true);
        this.animation.play("0");
    }
}
