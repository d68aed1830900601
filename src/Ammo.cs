/*
 * An ammo pickup that adds combo points when the player collects it. reset sets how far away it
 * attracts toward the player, based on magnet strength, and removes it at once if the level does
 * not spawn ammo. update replays the animation only when the player's power ammo combo level
 * changes. activate adds 3 combo at the pickup's position, plays a sound and kills it.
 */
using UnityEngine;

public class Ammo : PickUp
{
    private bool setMovement;

    private int lastPowerUpLevel = -1;

    public Ammo()
    {
    }

    public void Construct()
    {
        base.Construct();
        this.loadGraphic(Data.instance.SpriteAmmoShards, true, false, 0, 0);
        this.lifeReduceMulti = 0.465f;

        // Registers three single-frame animations named "0", "1" and "2".
        for (int i = 0; i < 3; i++)
        {
            this.animation.@add(i.ToString(), new System.Collections.Generic.List<int>
            {
                i
            }, 30, true);
        }
    }

    protected void setAmmoType(Weapon weapon)
    {
    }

    public override void reset()
    {
        base.reset();
        this.setAmmoType(this.player.mainWeapon);
        this.attracted = false;
        // Example: a MAGNET_STRENGTH of 3 gives 240 + 20 × 2 = 280.
        this.attractDist = 240f + 20f * (this.player.MAGNET_STRENGTH - 1f);
        this.attractStrength = 10f;

        if (!this.level.spawnAmmo)
            this.exists = false;

        this.setMovement = false;
        this.setVelocity(0f, 0f);
        this.angle = 0f;
        this.lastPowerUpLevel = -1;
    }

    public override void update()
    {
        if (!this.setMovement)
        {
            this.setMovement = true;
        }


        // lastPowerUpLevel is -1 after reset, so the first update always plays an animation;
        // animation "0" is chosen each time.
        if (this.player.powerAmmoComboLevel != this.lastPowerUpLevel)
        {
            int animationIndex = 0;
            this.animation.play(animationIndex.ToString(), false, 0);
            this.lastPowerUpLevel = this.player.powerAmmoComboLevel;
        }
        base.update();
    }

    protected override void activate()
    {
        level.addCombo(_x, _y, 3);

        SFX.AmmoCollected();
        this.kill();
    }

    public override void draw()
    {
        if (!Const.DISABLE_HUD_WHEN_TAKING_SCREENSHOTS)
        {
            base.draw();
        }
        if (this.attracted)
        {
            // The attraction speed grows by 40 per second, once per draw call, whether or not the
            // sprite itself is drawn.
            this.attractSpeedIncrease += 40f * this.timeElapsed;
        }
    }
}
