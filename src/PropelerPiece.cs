/*
 * A pooled bullet that forms one segment of the rotor blade. Propeler positions it and toggles its
 * exists and isDamaging flags. On a hit it throws two sparks, or blood after a soldier kill. It
 * also spawns a deflected-piece effect and a sound, rate-limited by one timer shared by all
 * pieces. Its draw keeps the tag and copies the rotor's animation frame.
 */
using System.Collections.Generic;

public class PropelerPiece : PlayerBullet
{
    public FlxSprite hitObject;
    //ITS TO SHOW THAT THE PIECE WAS DESTROYED
    public bool wasDestroyedLastTurn;

    public float recoverTime;

    public bool killedSoldier;

    public bool isDamaging = true;

    /// <summary>
    /// Static, so the 0.2 s throttle below is shared by all pieces; it is decremented once per hit
    /// call, so several hits in one frame drain it faster.
    /// </summary>
    static float destroyedTimer = 0;

    public void Construct()
    {
        base.Construct();

        loadGraphic(Data.instance.SpritePropelerPiece, false, false);

        animation.add("0", new List<int>() { 0 }, 30, true);
        animation.add("1", new List<int>() { 1 }, 30, true);

        animation.play("0");

        originX = 0;
        damage = 0.35f;
        tag = Tags.PROPELER;
    }

    public override void kill()
    {
        base.kill();
        // Reset after the base kill so a restored piece starts with no recovery time.
        recoverTime = 0;
    }

    public void createHitEffect()
    {
        SFX.PlayerPropellerSingleHitSFXSimilarToBullets();

        for (int i = 0; i < 2; i++)
        {
            AutoCannonBulletHitEffect effect = (AutoCannonBulletHitEffect)game.bulletSparksEffects.recycleFromThis(0);

            if (!effect._constructed)
                effect.Construct();

            effect.reset();
            effect.ini((FlxSprite)this);

            // A soldier kill switches both sparks to blood; the flag is cleared once the sparks
            // are made.
            if (killedSoldier)
            {
                effect.animation.play("blood");
            }
        }

        killedSoldier = false;
    }

    public override void onHit(FlxSprite _object)
    {
        createHitEffect();

        destroyedTimer -= timeElapsed;

        if (destroyedTimer < 0)
        {
            destroyedTimer += 0.2f;

            for (int i = 0; i < 1; i++)
            {
                PropelerPieceDeflected effect = (PropelerPieceDeflected)game.deflectedPropelerPieces.recycleFromThis(0);

                if (!effect._constructed)
                    effect.Construct();

                effect.reset();
                effect.ini(this);

                effect.angle = player.angleTowards(_object._x, _object._y);

                // The deflected effect starts at the piece's current distance from the player,
                // along the player's angle toward the hit object.
                float dist = distanceToPlayer();

                effect._x = player._x + lengthdir_x(dist, effect.angle);
                effect._y = player._y + lengthdir_y(dist, effect.angle);
                effect.setVelocity(200, 180 + effect.angle - 45 + UMath.random() * 90);

                if (effect.getDirection() > effect.angle)
                {
                    effect.angularVelocity = 300;
                }
                else
                {
                    effect.angularVelocity = -300;
                }
            }

            hitObject = _object;

            if (!_object.isSoldier)
            {
                SFX.PlayerPropellerSingleHitSFXSimilarToBullets2();
            }
            else
            {
                SFX.PlayerPropellerHitSoldiers();
            }
        }
    }

    public override void draw()
    {
        // The tag is set again every frame, and the animation follows the rotor, showing frame "1"
        // during overdrive.
        tag = Tags.PROPELER;

        if (player.propeler.animation.name != this.animation.name)
        {
            this.animation.play(player.propeler.animation.name);
        }
    }

    public override void destroy()
    {
        base.destroy();
    }

    public override void killOffscreen(int dist = 0)
    {
    }
}
