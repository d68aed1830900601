using System.Collections.Generic;

/// <summary>
/// Overdrive energy shown as motes drawn into the helicopter: the fuller player.special is, the more
/// motes spawn on a ring around the player (up to 40 a second) and fly into it, shrinking on the way.
/// It puts itself in the player layer, under the player; Game switches it on and off with exists.
/// </summary>
public class SpawnOverdriveEnergyParticles : FlxGroup
{
    protected static int MAX_PARTICLES = 30;
    protected static float RING_RADIUS = 70f;
    protected static float FLY_TIME = 0.4f;

    protected List<FlxSprite> particles;
    protected float spawnTimer;

    public new void Construct()
    {
        base.Construct(0);
        particles = new List<FlxSprite>();
        List<int> frames = new List<int>();
        for (int i = 0; i < Data.instance.SpriteOverdriveParticle.Length; i++)
        {
            frames.Add(i);
        }
        for (int i = 0; i < MAX_PARTICLES; i++)
        {
            FlxSprite particle = FlxNew.Create<FlxSprite>(false);
            particle.Construct(0, 0);
            particle.loadGraphic(Data.instance.SpriteOverdriveParticle, true);
            particle.animation.add("0", frames, 30, true);
            particle.animation.play("0");
            particle.exists = false;
            add(particle);
            particles.Add(particle);
        }
        game.playerLayer.add(this);
    }

    public override void update()
    {
        base.update();
        for (int i = 0; i < particles.Count; i++)
        {
            FlxSprite particle = particles[i];
            if (particle.exists)
            {
                particle.scaleX -= timeElapsed / FLY_TIME;
                particle.scaleY = particle.scaleX;
                if (particle.scaleX <= 0f)
                {
                    particle.exists = false;
                }
            }
        }
        if (!player.exists)
        {
            return;
        }
        // The timer runs at the bar's fill, so an empty bar spawns nothing.
        spawnTimer -= timeElapsed * player.special / player.MAX_SPECIAL;
        if (spawnTimer <= 0f && player.special > 0f)
        {
            spawnTimer += 1f / 40f;
            spawnParticle();
        }
    }

    protected void spawnParticle()
    {
        for (int i = 0; i < particles.Count; i++)
        {
            FlxSprite particle = particles[i];
            if (!particle.exists)
            {
                float angle = UMath.random() * 360f;
                particle.exists = true;
                particle.scaleX = particle.scaleY = 1f;
                particle._x = player._x + lengthdir_x(RING_RADIUS, angle);
                particle._y = player._y + lengthdir_y(RING_RADIUS, angle);
                particle.setVelocity(RING_RADIUS / FLY_TIME, angle + 180f);
                return;
            }
        }
    }
}
