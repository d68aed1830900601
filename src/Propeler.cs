/*
 * Drives the player's spinning rotor, which is both a melee hitbox and the overdrive (special)
 * attack. Construct must run first: it loads the two-frame graphic, sets upgrade flags from
 * player.propelerLevel, builds four edge movers and takes twelve PropelerPiece objects from the
 * game pool. After that, each draw call does the frame's work in a fixed order: overdrive input
 * and special or combo drain, then updatePieces to orbit and recover the pieces, then growing or
 * shrinking the rotor, then sound, then the edge-grinding checks. checkPieceOverlap and SATOverlap
 * decide contact by comparing distances. onHit flags hits for the recovery logic and sets a
 * temporary damageMulti, which the damage getter reads while the target handles the hit. Hit and
 * edge flags such as propelerHit, didHitEdge and hitEnemyThisTurn are set by the hit methods and
 * cleared each frame by draw and the sound code.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public class Propeler : FlxSprite
{
    /// <summary>
    /// True while extraSizeTimer is growing the rotor in the normal state; it goes false only once
    /// the rotor has shrunk back to propelerMinimumSize.
    /// </summary>
    public bool isSpread;
    public UnityEngine.AudioSource propelerSound;
    public float propelerWindSoundVolume;
    public UnityEngine.AudioSource propelerHitSound;
    /// <summary>
    /// Set by spawnEffectOnHit and cleared by managePropelerHitSound each frame; while it is false
    /// the cutting sound fades out.
    /// </summary>
    protected bool propelerHit;
    /// <summary>
    /// Kept between 0 and 1: a hit raises it to at least 0.5, an edge to at least 0.4, and it fades
    /// at 2 per second when nothing is hit.
    /// </summary>
    protected float propelerHitSoundVolume;

    /// <summary>
    /// Last size passed to setPropelerSize; draw compares against it so blowScaleX is recomputed
    /// only when the size actually changed.
    /// </summary>
    protected float lastPropelerSize;
    /// <summary>
    /// One countdown shared by the fire and smoke spawns while grinding an edge, giving 0.1 s
    /// between spawns; if both upgrades are set, both branches decrement it.
    /// </summary>
    float spawnsFireWhenGrindingTimer;
    /// <summary>
    /// Adds up the overdrive cost as propelerCostMulti * specialChargingSpeed * dt, without the gas
    /// halving applied to player.special.
    /// </summary>
    public float totalSpecialUsed;

    public float maxDamageHealth = 15;

    //HIT
    public float damageBalanceTweak = 2.25f;

    /// <summary>
    /// True only on frames where overdrive is running in draw.
    /// </summary>
    public bool forcePropelerSpreading;
    /// <summary>
    /// While positive in the normal state and outside recovery, the rotor grows at 200 per second;
    /// the timer itself drains at 2 per second.
    /// </summary>
    public float extraSizeTimer;
    protected int rightClickCounter;
    /// <summary>
    /// Advances at twice real time and resets rightClickCounter once it passes 0.5, which is 0.25 s
    /// of real time.
    /// </summary>
    protected float timeSinceLastRightClick;
    /// <summary>
    /// Four thin strips along the borders of the play area; the edge checks in draw compare
    /// positions against 0 and 580 directly.
    /// </summary>
    protected List<FlxMover> edges;
    /// <summary>
    /// Fraction of MAX_SPECIAL needed to start overdrive; once it has started,
    /// activatedSpecialBeforeLimit lets it continue below this while the input stays held.
    /// </summary>
    public float MINIMUM_SPECIAL_ACTIVATION_LIMIT = 0.25f;

    protected bool dealsMoreDamageWhenOutOfAmmo;
    protected bool dealsMoreDamageToStrongerEnemies;

    /// <summary>
    /// propelerState values: NORMAL scales damage from the base value, SPECIAL forces a large fixed
    /// damage and a shrinking oversized rotor.
    /// </summary>
    public static int PROPELER_STATE_NORMAL = 0;
    public static int PROPELER_STATE_SPECIAL = 1;

    public int propelerState;

    public List<PropelerPiece> pieces;
    public List<FlxSprite> pieceSprites;

    /// <summary>
    /// Sizes are in the same units as width; setPropelerSize turns a size into blowScaleX = size /
    /// width.
    /// </summary>
    public float propelerMinimumSize = 66;
    public float propelerMaximumSize = 166;
    public float propelerSize = 60;

    float maxWidth = 64;

    public void Construct()
    {
        // Base construction runs first; the graphic is loaded on the next line, and later steps
        // that divide by width depend on it.
        Construct(0, 0, null, false);

        loadGraphic(Data.instance.SpritePlayerRotor, false, false);

        // Frame "0" is the normal rotor and frame "1" is shown during overdrive; PropelerPiece
        // copies whichever name the rotor is playing.
        animation.add("0", new List<int>() { 0 }, 30, true);
        animation.add("1", new List<int>() { 1 }, 30, true);

        animation.play("0");
        angularVelocity = 1000f;

        // Level 1 enables triple damage when out of ammo, and level 2 or higher enables that plus
        // the stronger-enemy multiplier; level 0 enables neither.
        int lvl = player.propelerLevel;
        if (lvl > 0)
        {
            dealsMoreDamageWhenOutOfAmmo = true;
        }
        if (lvl > 1)
        {
            dealsMoreDamageToStrongerEnemies = true;
        }

        // Stores the base _damage through the setter; the getter applies the per-frame scaling on
        // every read.
        setNormalDamage();

        isReducingDamageOverTime = true;
        maskScale = 1;

        // The cutting loop starts silent, and managePropelerHitSound sets its volume every frame
        // from propelerHitSoundVolume.
        propelerHitSound = SFX.PlayerPropellerCuttingLoop();
        propelerHitSound.volume = 0;

        // Must come after loadGraphic because setPropelerSize divides by width.
        setPropelerSize(propelerMinimumSize);

        //EDGE
        edges = new List<FlxMover>();

        FlxMover leftEdge = FlxNew.Create<FlxMover>();
        leftEdge.Construct(0, 0);
        leftEdge.width = 10;
        leftEdge.height = Global.HEIGHT;
        edges.Add(leftEdge);

        FlxMover topEdge = FlxNew.Create<FlxMover>();
        topEdge.Construct(0, 0);
        topEdge.width = 580;
        topEdge.height = 10;
        edges.Add(topEdge);

        FlxMover rightEdge = FlxNew.Create<FlxMover>();
        rightEdge.Construct(570, 0);
        rightEdge.width = 10;
        rightEdge.height = Global.HEIGHT;
        edges.Add(rightEdge);

        FlxMover bottomEdge = FlxNew.Create<FlxMover>();
        bottomEdge.Construct(0, 570);
        bottomEdge.width = 580;
        bottomEdge.height = 10;
        edges.Add(bottomEdge);

        tag = Tags.PROPELER;
        checkOnScreen = false;
        // Infinite health keeps ordinary damage from killing the rotor.
        health = UMath.Infinity;

        pieces = new List<PropelerPiece>();
        // Twelve pieces come from the shared pool, and Construct runs only on pieces not built
        // before; updatePieces spaces them 360/12 = 30 degrees apart.
        for (int i = 0; i < 12; i++)
        {
            PropelerPiece piece = game.propelerPieces.recycleFromThis(0);

            if (!piece._constructed)
                piece.Construct();

            pieces.Add(piece);
        }

        pieceSprites = new List<FlxSprite>();
    }

    public float hitEdgeDistance;
    public float piecesHitRadius;
    public float piecesHitRadiusPrecise;
    float piecesAngle;
    float extendSlowTimeTimer;

    /// <summary>
    /// Contact test used for the pieces, measured from the rotor position (_x, _y) to the object's
    /// center, with a radius based on piecesHitRadius from the last updatePieces call.
    /// </summary>
    public bool checkPieceOverlap(FlxSprite _object)
    {
        if (!player.isAlive)
            return false;

        if (_object.tag != Tags.TESLA_LIGHTNING)
        {
            maskScale = 1;
            // Net margin is 18 - 8 = 10 outside fury mode and 10 - 8 = 2 in fury. Example: with
            // piecesHitRadius 50, a non-bullet hits below 60 normally or below 52 in fury, and a
            // bullet always hits below 60.
            float margin = 10;
            if (!isInFuryMode)
                margin = 18;

            margin -= 8;
            if (!_object.isBullet && PH.distance(_x, _y, _object.x + _object.width / 2, _object.y + _object.height / 2) < piecesHitRadius + margin)
                return true;

            if (_object.isBullet && PH.distance(_x, _y, _object.x + _object.width / 2, _object.y + _object.height / 2) < piecesHitRadius + 10)
                return true;

            return false;
        }
        else
        {
            maskScale = 0.9f;

            return false;
        }
    }
    void updatePiecesSprites()
    {
    }

    bool allPiecesDestroyed = true;
    public float overloadTimer;
    public float maxOverloadTime = 0.15f;

    public float recoveryTimer;
    public float maxRecoveryTimer = 1;

    float sinceLastHitTimer;
    bool hitEnemyThisTurn;
    protected bool didHitEdge;

    /// <summary>
    /// Runs once per draw: it places the pieces, tracks whether any remain, and drives two restore
    /// paths, a 1 s recovery once all are gone and a 1 s idle restore of missing pieces.
    /// </summary>
    void updatePieces()
    {
        // The pieces orbit at 600 degrees per second; the angle grows without wrapping.
        piecesAngle += 600 * timeElapsed;

        allPiecesDestroyed = true;
        hitEnemyThisTurn = false;

        int totalPiecesDestroyed = 0;
        for (int i = 0; i < pieces.Count; i++)
        {
            PropelerPiece p = pieces[i];

            // Half the rotor's scaled width; the pieces sit 4 units inside this radius.
            float padding = scaleX * width * 0.5f;

            float maxSize = propelerSize * 0.5f;
            // The piece length follows how far half the target size exceeds the rotor's current
            // half-width, with a gap of 16.8 or more giving full length 18. When the two are equal
            // the pieces collapse to zero, which the overdrive exit in draw waits for.
            p.scaleX = scaleclamp(maxSize - padding, 0, 16.8f, 0, 18f);

            {
                // Pieces deal damage only while they exist and the player is immortal, which
                // overdrive sets.
                if (p.exists && player.immortal)
                    p.isDamaging = true;
                else
                    p.isDamaging = false;
            }

            p._x = player._x + lengthdir_x(padding - 4, i * (360f / pieces.Count) + piecesAngle);
            p._y = player._y + lengthdir_y(padding - 4, i * (360f / pieces.Count) + piecesAngle);
            // The angle toward the player plus 180 points each piece outward from the center.
            p.angle = p.angleTowards(player._x, player._y) + 180;

            if (!p.exists)
            {
                totalPiecesDestroyed++;
            }
            else
                allPiecesDestroyed = false;

            // A piece flagged as destroyed counts as the rotor hitting an enemy this frame; the
            // flag is cleared here so it is counted only once.
            if (p.wasDestroyedLastTurn)
            {
                hitEnemyThisTurn = true;

                p.wasDestroyedLastTurn = false;
                player.propelerHittingEnemy = true;
                sinceLastHitTimer = 0;
                hitEnemyThisTurn = true;
            }
            // Every piece gets the same padding and length in a frame, so the value from the last
            // iteration holds for all of them; the precise radius drops the 16-unit allowance.
            piecesHitRadius = padding + p.scaleX + 16;
            piecesHitRadiusPrecise = padding + p.scaleX;

        }

        // Losing every piece starts a 1 s recovery; it is not restarted while one is already
        // running.
        if (allPiecesDestroyed && recoveryTimer <= 0)
        {
            recoveryTimer = 1;
            overloadTimer = 0;
        }


        // During recovery the idle timer is held at 0; when the recovery runs out, all pieces
        // reappear and the full-overdrive sound plays.
        if (recoveryTimer > 0)
        {
            recoveryTimer -= timeElapsed;
            sinceLastHitTimer = 0;

            if (recoveryTimer <= 0)
            {
                recoveryTimer = 0;
                SFX.PlayerFullOverdriveNotify();

                overloadTimer = 0;
                for (int i = 0; i < pieces.Count; i++)
                {
                    PropelerPiece p = pieces[i];

                    p.exists = true;
                    p.recoverTime = 0;
                }
            }
        }

        // Outside recovery, a full second with no hits restores any missing pieces and clears the
        // overload timer.
        if (!hitEnemyThisTurn)
            if (recoveryTimer <= 0)
            {
                sinceLastHitTimer += timeElapsed;

                if (sinceLastHitTimer > 1f)
                {
                    overloadTimer = 0;
                    sinceLastHitTimer = 0;
                    for (int i = 0; i < pieces.Count; i++)
                    {
                        PropelerPiece p = pieces[i];

                        if (!p.exists)
                        {
                            p.exists = true;
                            p.recoverTime = 0;
                        }
                    }
                }
            }

        hitEnemyThisTurn = false;

        // Pieces are hidden while the player does not exist.
        if (!player.exists)
        {
            for (int i = 0; i < pieces.Count; i++)
            {
                PropelerPiece p = pieces[i];

                p.exists = false;
            }
        }
    }


    /// <summary>
    /// Overload pacing: hits on consecutive frames for longer than maxOverloadTime trigger a 1.5 s
    /// recovery, and a 0.2 s gap with no hits resets the overload count. Example at 60 fps: the
    /// 10th hit frame gives 10/60 ≈ 0.167 &gt; 0.15, so recovery starts.
    /// </summary>
    void PropelerRebalanceUpdate()
    {
        if (recoveryTimer > 0)
        {
            recoveryTimer -= timeElapsed;
            sinceLastHitTimer = 0;

            if (recoveryTimer <= 0)
            {
                recoveryTimer = 0;
                SoundManager.playSound(SFX.SndSpecialNearFull, 3);
            }
        }


        if (!hitEnemyThisTurn)
            if (recoveryTimer <= 0)
            {
                sinceLastHitTimer += timeElapsed;

                if (sinceLastHitTimer > 0.2f)
                {
                    overloadTimer = 0;
                    sinceLastHitTimer = 0;
                }
            }

        if (hitEnemyThisTurn)
        {
            overloadTimer += timeElapsed;
            if (overloadTimer > maxOverloadTime)
            {
                recoveryTimer = 1.5f;
                overloadTimer = 0;
            }
        }

        hitEnemyThisTurn = false;
    }

    public float damageMulti = 1;

    /// <summary>
    /// Per-frame damage, already multiplied by timeElapsed. Example: with special under 50% of max,
    /// tweak 2.25, _damage 25 and dt 1/60, frameDamage = 2.25*0.5*25/60 ≈ 0.47. The bonus rises to
    /// +0.5 at 90% of max.
    /// </summary>
    public override float damage
    {
        get
        {
            float frameDamage = damageBalanceTweak * (0.5f + scaleclamp(player.special, 0.5f * player.MAX_SPECIAL, 0.9f * player.MAX_SPECIAL, 0, 0.5f)) * _damage * timeElapsed * damageMulti;

            // Out of ammo with propelerLevel 1 or higher, the frame damage triples; example 0.47
            // becomes about 1.4.
            if (dealsMoreDamageWhenOutOfAmmo)
            {
                if (player.ammo <= 0)
                {
                    frameDamage *= 3;
                }
            }

            // In the normal state, while any piece still exists the rotor body itself deals almost
            // nothing (0.001), so damage comes from the pieces until all are gone.
            if (!allPiecesDestroyed)
            {
                if (propelerState == PROPELER_STATE_NORMAL)
                {
                    frameDamage = 0.001f;
                }
            }

            // The special state ignores all the scaling above and always returns 1000 per read.
            if (propelerState == PROPELER_STATE_SPECIAL)
            {
                frameDamage = 1000;
            }

            return frameDamage;
        }

        set
        {
            _damage = value;
        }
    }

    /// <summary>
    /// Decays scaleReduce, which caps rotor growth in draw. While timeSinceScaleWasIncreased is
    /// still positive, only the part above 1 decays, at 1 per second; after that it falls at 2 per
    /// second to 0. Example: 1.5 with 0.5 s left reaches 1.0, then 0 half a second later.
    /// </summary>
    protected void reduceScaleReduce()
    {
        //EXTENDS THE TIME TO GET BACK TO NORMAL
        timeSinceScaleWasIncreased -= timeElapsed;
        if (timeSinceScaleWasIncreased < 0)
        {
            if (scaleReduce > 0)
            {
                scaleReduce -= 2 * timeElapsed;
                if (scaleReduce < 0)
                    scaleReduce = 0;
            }
        }
        else
        {
            if (scaleReduce > 1)
            {
                scaleReduce -= timeElapsed;
            }
        }
    }

    /// <summary>
    /// Body contact test from the sprite's center: half the scaled width plus 30 for non-bullets
    /// and plus 2 for bullets. Example: width 64 at scaleX 2 gives 94 and 66. It is always false
    /// while the rotor or player is dead.
    /// </summary>
    public override bool SATOverlap(FlxMover _object)
    {
        if (!exists || !player.isAlive)
            return false;

        if (_object.tag != Tags.TESLA_LIGHTNING)
        {
            maskScale = 1;

            if (!_object.isBullet && PH.distance(x + width / 2, y + height / 2, _object.x + _object.width / 2, _object.y + _object.height / 2) < width * scaleX / 2 + 30)
                return true;

            if (_object.isBullet && PH.distance(x + width / 2, y + height / 2, _object.x + _object.width / 2, _object.y + _object.height / 2) < width * scaleX * 0.5f + 2)
                return true;

            return false;
        }
        else
        {
            maskScale = 0.9f;

            return false;
        }
    }

    /// <summary>
    /// Marks an edge contact for this frame; draw cleared both flags just before the checks that
    /// call this. It also sets a volume floor of 0.4 and throws one spark from the contact point,
    /// aimed back toward the rotor within ±45 degrees.
    /// </summary>
    protected void hitEdge(float edgeX, float edgeY)
    {
        didHitEdge = true;
        player.hittingEdge = true;
        if (propelerHitSoundVolume < 0.4f)
            propelerHitSoundVolume = 0.4f;

        PropelerHitEffect effect = game.propelerSparksEffects.recycleFromThis(0);

        if (!effect._constructed)
            effect.Construct();

        effect.reset();

        float angleTowards = PH.angleTowards(edgeX, edgeY, _x, _y);
        effect.angle = angleTowards - 45 + UMath.random() * 90;

        effect._x = edgeX;
        effect._y = edgeY;
        effect.setVelocity(200, 180 + effect.angle - 45 + UMath.random() * 90);

        // The spark spins toward its direction of travel: +300 when the direction is past the
        // facing angle, -300 otherwise.
        if (effect.getDirection() > effect.angle)
        {
            effect.angularVelocity = 300;
        }
        else
        {
            effect.angularVelocity = -300;
        }
    }

    protected void increaseScaleReduce(float multi = 1)
    {

    }

    public void shrinkPropeler(float _scaleReduce = 0.4f, float _timeSinceScaleWasIncreased = 0.5f)
    {
    }
    public float scaleReduce;
    public float timeSinceScaleWasIncreased;
    protected bool lostScaleDuringTurn;

    public void spawnEffectOnHit(FlxSprite _object)
    {
        propelerHit = true;

        increaseScaleReduce();

        // The first hit jumps the volume to 0.5, and continued hits add 2 per second up to 1; the
        // special state then pins it at 0.6.
        if (propelerHitSoundVolume < 0.5f)
        {
            propelerHitSoundVolume = 0.5f;
        }
        else
        {
            propelerHitSoundVolume += 2 * timeElapsed;
            if (propelerHitSoundVolume > 1)
                propelerHitSoundVolume = 1;
        }


        if (propelerState == PROPELER_STATE_SPECIAL)
            propelerHitSoundVolume = 0.6f;

        PropelerHitEffect effect = game.propelerSparksEffects.recycleFromThis(0);

        if (!effect._constructed)
            effect.Construct();

        effect.reset();
        effect.shrinkSpeed = 2;

        float angleTowards = PH.angleTowards(_object._x, _object._y, _x, _y);
        effect.angle = angleTowards - 45 + UMath.random() * 90;
        // The spark sits on the rotor rim along the angle to the object, using half the scaled
        // width for x and half the scaled height for y.
        effect._x = _x + lengthdir_x(width * scaleX / 2, angleTowards);
        effect._y = _y + lengthdir_y(height * scaleY / 2, angleTowards);
        effect.setVelocity(250, 180 + effect.angle - 45 + UMath.random() * 90);

        if (effect.getDirection() > effect.angle)
        {
            effect.angularVelocity = 300;
        }
        else
        {
            effect.angularVelocity = -300;
        }
    }

    protected float specialActivatedCooldown;
    public bool isInFuryMode;
    public float furyTimer;

    float keepSizeTimer;

    UnityEngine.AudioSource engineChargingSFX;
    bool activatedSpecialBeforeLimit;

    bool isSpecialActive;
    float chargingFreezedTimer = -1;

    public float comboLostDuringFreezeCounter;

    /// <summary>
    /// Handles a contact between the rotor and an object, extends the combo timer and passes the
    /// hit on to the object.
    /// </summary>
    public override void onHit(FlxSprite _object)
    {
        player.increaseComboTimer(6 * timeElapsed);

        if (propelerState == PROPELER_STATE_NORMAL)
        {
            // Only normal-state hits feed hitEnemyThisTurn and the idle timer that updatePieces
            // and the overload logic read.
            player.propelerHittingEnemy = true;

            sinceLastHitTimer = 0;
            hitEnemyThisTurn = true;

            if (recoveryTimer > 0)
            {
                // Accumulates during recovery and wraps to 0 on reaching maxOverloadTime.
                extendSlowTimeTimer += timeElapsed;
                if (extendSlowTimeTimer >= maxOverloadTime)
                {
                    extendSlowTimeTimer = 0;
                }
            }
        }

        spawnEffectOnHit(_object);

        if (dealsMoreDamageToStrongerEnemies)
        {
            // Health is divided by the level multipliers so the thresholds stay the same on every
            // level. Above 30 the multiplier runs from 2.5 to 5 at 100, between 8 and 30 it runs
            // from 1.5 to 2.5, and at 8 or less it stays 1. Example: 65 gives 3.75.
            float normalisedHealth = _object.health / (level.healthMulti * level.globalHealthMulti);

            if (normalisedHealth > 30)
            {
                damageMulti = scaleclamp(normalisedHealth, 30, 100, 2.5f, 5);
            }
            else if (normalisedHealth > 8)
            {
                damageMulti = scaleclamp(normalisedHealth, 8, 30, 1.5f, 2.5f);
            }
        }

        // damageMulti is raised only around this call and reset right after, so only reads of
        // damage during this target's hit include the bonus.
        _object.onHit(this);

        damageMulti = 1;
    }

    protected void setPropelerSize(float size)
    {
        propelerSize = size;
        lastPropelerSize = size;

        // Example: size 166 with width 64 gives blowScaleX ≈ 2.59; width must be nonzero.
        blowScaleX = size / width;
    }

    public float blowScaleX = 1;

    protected void managePropelerSound()
    {
        if (propelerSound == null)
            return;

        // The wind loop plays at 0.65 before the level starts and 0.55 after, times the SFX
        // setting.
        if (!game.levelStarted)
            propelerSound.volume = 0.65f * SoundManager.volumeSFXMultiplier;
        else
            propelerSound.volume = 0.55f * SoundManager.volumeSFXMultiplier;

        // Pans from -1 with the player at x 0, through 0 at mid-screen, to 1 at gameSize.x.
        propelerSound.panStereo = scaleclamp(player._x, 0, gameSize.x, -1, 1);
    }

    protected void managePropelerHitSound()
    {
        if (!propelerHit)
        {
            propelerHitSoundVolume -= 2 * timeElapsed;
            if (propelerHitSoundVolume < 0)
                propelerHitSoundVolume = 0;
        }

        // Edge grinding scales the volume by 0.8 and then by 1 to 1.25 with rotor size, while
        // plain hits undo the 0.8 and use 1.3. Example: a stored volume of 0.5 gives 0.4 at
        // minimum size on an edge and 0.65 for an enemy hit.
        float hitVolume = 0.8f * propelerHitSoundVolume;
        if (didHitEdge)
        {
            hitVolume *= scaleclamp(propelerSize, propelerMinimumSize, propelerMaximumSize, 1f, 1.25f);
        }
        else
        {
            hitVolume /= 0.8f;
            hitVolume *= 1.3f;
        }

        if (propelerState == PROPELER_STATE_SPECIAL)
            hitVolume *= 1.25f;

        if (hitVolume < 0)
            hitVolume = 0;

        if (player.playerInteractionDisabled)
            hitVolume = 0;

        propelerHitSound.volume = hitVolume * 6f * SoundManager.volumeSFXMultiplier;

        // Cleared so the next frame fades the volume unless spawnEffectOnHit sets it again.
        propelerHit = false;
    }

    public override void kill()
    {
        for (int i = 0; i < pieces.Count; i++)
        {
            pieces[i].exists = false;
        }

        // Hides the whole piece pool as well as this rotor's twelve pieces.
        game.propelerPieces.exists = false;

        base.kill();
    }

    public void stopSounds()
    {
        if (this.propelerHitSound != null)
        {
            this.propelerHitSound.stop();
            // Nulling the references makes the null checks in draw skip all sound handling from
            // then on.
            this.propelerHitSound = null;
        }

        if (this.propelerSound != null)
        {
            this.propelerSound.loop = false;
            this.propelerSound.stop();
            this.propelerSound = null;
        }
    }

    public void setNormalDamage()
    {
        // Base damage of 25, scaled by the level's health multipliers so it keeps pace with enemy
        // health.
        damage = 25 * level.healthMulti * level.globalHealthMulti;
    }

    public void activateNormalAttack()
    {
        SoundManager.playSound(SFX.SndSpecialAttack, 11, 0, false, false, false, true);

        // Base damage of 70, plus 160 size, costing 10% of MAX_SPECIAL.
        damage = 70 * (level.healthMulti * level.globalHealthMulti);
        setPropelerSize(propelerSize + 160);
        player.special -= player.MAX_SPECIAL * 0.1f;
    }

    public void activateSpecial()
    {
        game.specialAttackFlash.alpha = 0.6f;
        game.specialAttackFlash.exists = true;

        propelerState = PROPELER_STATE_SPECIAL;
        SoundManager.playSound(SFX.SndSpecialAttack, 11, 0, false, false, false, true);
        // The special damage is divided by damageBalanceTweak, which cancels the factor the getter
        // multiplies in.
        damage = (1f / damageBalanceTweak) * 200 * (level.healthMulti * level.globalHealthMulti);
        setPropelerSize(260);

        if (player.specialLevel > 1)
        {
            player.immortal = true;
        }

        // The explosion needs specialLevel 3 or higher and a full bar; the check runs before
        // special is reset to 0 below.
        if (player.specialLevel > 2 && player.special >= player.MAX_SPECIAL)
        {
            PowerUpNukeExplosion explo = game.powerUpNukeExplosions.recycleFromThis();

            if (!explo._constructed)
            {
                explo.Construct();
            }

            explo.reset();
            explo.isShrinking = false;
            explo.growSpeed = 6.5f;
            explo.endSize = 2.2f;
            explo._x = player._x;
            explo._y = player._y;

            FlxG.camera.shake(0.01f, 0.3f);
            game.createWaterSplash(this, explo.endSize);
        }

        player.special = 0;
    }

    protected bool CheckSpecialAttackActivation()
    {
        bool attack = false;
        attack = false;
        return attack;
    }

    public float specialChargingSpeed = 16;
    public override void draw()
    {
        reduceScaleReduce();

        if (!player.playerInteractionDisabled && player.special > 0)
        {
            // Overdrive runs while the special input is held or active, and either it already
            // started or special is at least 25% of MAX. Example with MAX 100: at 20 it will not
            // start, but a run started at 30 keeps going while held until it drops below 0.1.
            if (activatedSpecialBeforeLimit == true && (player.isSpecialPressed || isSpecialActive) || player.special / player.MAX_SPECIAL >= MINIMUM_SPECIAL_ACTIVATION_LIMIT && (player.isSpecialPressed || isSpecialActive))
            {
                activatedSpecialBeforeLimit = true;

                if (player.combo > 1)
                {
                    player.totalComboReducedWithGodMode += level.playerComboDropSpeed * 0.5f * player.combo * timeElapsed;
                }

                // The combo loss is 4.5 * playerComboDropSpeed * combo * dt, proportional to the
                // combo. Example: speed 1, combo 10 at 60 fps loses 0.75 in that frame.
                float multi = 9 * level.playerComboDropSpeed * 0.5f * player.combo * timeElapsed;

                // With the freeze upgrade, the loss is collected in comboLostDuringFreezeCounter,
                // stopping once it reaches the combo, and is subtracted when the animation returns
                // to "0".
                if (player.upgrade_overdrive_combo_freeze)
                {
                    if (player.combo > comboLostDuringFreezeCounter)
                        comboLostDuringFreezeCounter += multi;
                }
                else
                {
                    player.combo -= multi;
                }

                if (player.combo < 1)
                {
                    player.combo = 1;
                }

                furyTimer += timeElapsed;

                if (animation.name != "1")
                {
                    animation.play("1");
                }

                // Overdrive makes the player immortal, which also lets the pieces deal damage in
                // updatePieces.
                player.immortal = isInFuryMode = true;

                forcePropelerSpreading = true;

                player.spreadPropellersLastFrame = true;

                float special = 1;

                // Touching gas with the upgrade halves the drain; touchingGas is cleared a few
                // lines below, so the gas contact has to set it again each frame.
                if (player.touchingGas && player.upgrade_special_2xlonger_when_touching_gas)
                {
                    special = 0.5f;
                }

                // The drain is propelerCostMulti * 16 per second. Example: with multi 1 at 60 fps
                // that is about 0.27 per frame.
                player.special -= 1 * special * player.propelerCostMulti * specialChargingSpeed * timeElapsed;
                game.menu.increaseSpecialBarSize(true);

                game.menu.highlight(HIGHLIGHT_TYPE.OVERDRIVE);

                totalSpecialUsed += player.propelerCostMulti * specialChargingSpeed * timeElapsed;

                player.touchingGas = false;

                // Below 0.1 special, overdrive ends and the charging sound stops;
                // chargingFreezedTimer is set to 1.
                if (player.special < 0.1f)
                {
                    isSpecialActive = false;
                    furyTimer = 0;
                    chargingFreezedTimer = 1;
                    if (engineChargingSFX != null)
                    {
                        engineChargingSFX.stop();
                        engineChargingSFX = null;
                    }
                }
            }
            else
            {
                game.menu.increaseSpecialBarSize(false);

                // The banked combo loss is applied once, on the frame the animation switches back
                // to "0".
                if (animation.name != "0")
                {
                    animation.play("0");

                    if (player.upgrade_overdrive_combo_freeze)
                    {
                        if (comboLostDuringFreezeCounter < 0)
                            comboLostDuringFreezeCounter = 0;
                        player.combo -= comboLostDuringFreezeCounter;
                        comboLostDuringFreezeCounter = 0;
                    }
                }

                isSpecialActive = false;

                if (player.combo < 1)
                {
                    player.combo = 1;
                }

                activatedSpecialBeforeLimit = false;
                chargingFreezedTimer -= timeElapsed;
                // The fury timer falls four times faster than it rises.
                furyTimer -= 4 * timeElapsed;
                if (furyTimer < 0)
                {
                    furyTimer = 0;
                }



                // Immortality and fury stay on until the pieces have shrunk to nothing, so they
                // end only once the rotor has contracted.
                if (pieces[0].scaleX < 0.001f)
                {
                    player.immortal = isInFuryMode = false;
                }

                forcePropelerSpreading = false;

                if (engineChargingSFX != null)
                {
                    engineChargingSFX.stop();
                    engineChargingSFX = null;
                }
            }
        }
        else
        {
            game.menu.increaseSpecialBarSize(false);

            if (animation.name != "0")
            {
                animation.play("0");

                if (player.upgrade_overdrive_combo_freeze)
                {
                    if (comboLostDuringFreezeCounter < 0)
                        comboLostDuringFreezeCounter = 0;
                    player.combo -= comboLostDuringFreezeCounter;
                    comboLostDuringFreezeCounter = 0;
                }
            }

            isSpecialActive = false;

            if (player.combo < 1)
            {
                player.combo = 1;
            }

            activatedSpecialBeforeLimit = false;
            chargingFreezedTimer -= timeElapsed;
            furyTimer -= 4 * timeElapsed;
            if (furyTimer < 0)
            {
                furyTimer = 0;
            }
            if (pieces[0].scaleX < 0.001f)
            {
                player.immortal = isInFuryMode = false;
            }

            forcePropelerSpreading = false;

            if (engineChargingSFX != null)
            {
                engineChargingSFX.stop();
                engineChargingSFX = null;
            }
        }

        // Runs after fury and immortality were updated above, so each piece's isDamaging matches
        // this frame.
        updatePieces();

        keepSizeTimer -= timeElapsed;
        if (propelerState == PROPELER_STATE_NORMAL)
        {
            if (extraSizeTimer > 0 && recoveryTimer <= 0)
            {
                extraSizeTimer -= 2 * timeElapsed;
                if (extraSizeTimer < 0)
                {
                    extraSizeTimer = 0;
                }

                propelerSize += 200 * timeElapsed;

                //SIZE REDUCE AFTER HIT
                float max = scaleclamp(scaleReduce, 0.4f, 1f, 0.6f * propelerMaximumSize, propelerMinimumSize);
                // The growth cap falls from 0.6 * 166 = 99.6 at scaleReduce 0.4 or below to 66 at
                // 1 or above; at 0.7 it is about 82.8.
                if (propelerSize > max)
                {
                    propelerSize = max;
                }

                if (lastPropelerSize != propelerSize)
                {
                    setPropelerSize(propelerSize);
                }

                isSpread = true;
            }
            else
            {
                // Without extra size, or during recovery, the rotor shrinks at 400 per second to
                // the minimum.
                propelerSize -= 400 * timeElapsed;

                if (propelerSize < propelerMinimumSize)
                {
                    isSpread = false;
                    propelerSize = propelerMinimumSize;
                }

                if (lastPropelerSize != propelerSize)
                {
                    setPropelerSize(propelerSize);
                }
            }

            timeSinceLastRightClick += 2 * timeElapsed;

            if (timeSinceLastRightClick > 0.5f)
            {
                timeSinceLastRightClick = 0;
                rightClickCounter = 0;
            }

            // The cooldown falls at 2 per second, so a cooldown of 1 lasts 0.5 s.
            if (specialActivatedCooldown >= 0)
                specialActivatedCooldown -= 2 * timeElapsed;

            if (game.levelStarted)
                if (CheckSpecialAttackActivation())
                {
                    if (specialActivatedCooldown < 0)
                    {
                        float requiredFraction = 1;
                        if (player.special >= player.MAX_SPECIAL * requiredFraction)
                        {
                            timeSinceLastRightClick = 0;

                            rightClickCounter++;

                            if (rightClickCounter >= 0)
                            {
                                specialActivatedCooldown = 1;
                                rightClickCounter = 0;
                            }

                            if (player.special >= player.MAX_SPECIAL * requiredFraction && player.specialLevel > 0)
                            {
                                activateSpecial();
                            }
                        }
                    }
                }
        }
        else
        {
            // The special state shrinks from 260 at 800 per second and returns to normal at the
            // minimum, restoring normal damage, blend and mortality. Example: 260 to 66 takes
            // about 0.24 s.
            propelerSize -= 800 * timeElapsed;
            setPropelerSize(propelerSize);

            if (propelerSize <= propelerMinimumSize || player.health <= 0 && propelerSize < 0)
            {
                setNormalDamage();
                propelerState = PROPELER_STATE_NORMAL;
                blend = BlendModes.BlendMode.Normal;
                player.immortal = false;
            }
        }

        base.draw();

        if (propelerSound != null)
        {
            managePropelerSound();
        }

        if (propelerHitSound != null)
        {
            managePropelerHitSound();
        }

        // The sound code above used didHitEdge from the previous frame's checks; the flags are
        // cleared here, with -1 meaning no edge, and set again below.
        didHitEdge = false;
        player.hittingEdge = false;
        player.hitEdgeIDX = -1;
        player.hitEdgeIDY = -1;

        if (game.helicopterLandedState)
        {
            if (!player.playerInteractionDisabled || level.totalTasksFinishedInRowThisPlay > 0)
            {
                //hitEdge
                float hitPadding = piecesHitRadius * 0.5f + 5;

                if (_x - hitPadding < 0)
                {
                    hitEdge(0, _y);
                    // Only the left edge also adds 100 * dt downward velocity to the player.
                    player.velocity.y += 100 * timeElapsed;
                    // hitEdgeIDX is 0 for left and 1 for right; hitEdgeIDY is 2 for top and 3 for
                    // bottom.
                    player.hitEdgeIDX = 0;
                }
                else
                    if (_x + hitPadding > 580)
                {
                    hitEdge(580, _y);
                    player.hitEdgeIDX = 1;
                }

                if (_y - hitPadding < 0)
                {
                    hitEdge(_x, 0);
                    player.hitEdgeIDY = 2;
                }
                else
                    if (_y + hitPadding > 580)
                {
                    hitEdge(_x, 580);
                    player.hitEdgeIDY = 3;
                }

                if (didHitEdge)
                {
                    if (player.spawnsFireWhenGrinding)
                    {
                        spawnsFireWhenGrindingTimer -= timeElapsed;
                        if (spawnsFireWhenGrindingTimer < 0)
                        {
                            spawnsFireWhenGrindingTimer = 0.1f;
                            FireGas gas = game.fireGases.recycleFromThis();
                            if (!gas._constructed) { gas.Construct(); }
                            gas.reset();

                            // Fire or smoke appears 24 units from the rotor, along the player's
                            // angle toward FlxG.center.
                            float angle = player.angleTowards(FlxG.center, FlxG.center);
                            gas._x = _x + lengthdir_x(24, angle);
                            gas._y = _y + lengthdir_y(24, angle);
                        }
                    }

                    if (player.spawnsSmokeWhenGrinding)
                    {
                        spawnsFireWhenGrindingTimer -= timeElapsed;
                        if (spawnsFireWhenGrindingTimer < 0)
                        {
                            spawnsFireWhenGrindingTimer = 0.1f;
                            GasBlack gas = game.shieldGases.recycleFromThis();
                            if (!gas._constructed) { gas.Construct(); }
                            gas.reset();

                            float angle = player.angleTowards(FlxG.center, FlxG.center);
                            gas._x = _x + lengthdir_x(24, angle);
                            gas._y = _y + lengthdir_y(24, angle);
                        }
                    }
                }
            }
        }

        lostScaleDuringTurn = false;
    }
}
