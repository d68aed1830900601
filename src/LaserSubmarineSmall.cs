/*
 * Sets up a smaller submarine variant with the laser submarine sprites, fixed health of 4,
 * propelerDamageMulti 0.25, 20 kill points and difficulty 0.5.
 */
using UnityEngine;

public class LaserSubmarineSmall : LaserSubmarine
{
    public LaserSubmarineSmall()
    {
    }

    protected override void iniSetup()
    {
        this.loadGraphic(Data.instance.SpriteLaserSubmarine, false, false, 0, 0);
        this.loadShadowSprite(Data.instance.SpriteSubmarineShadow);
        this.damageOverlay = FlxNew.Create<FlxSprite>(false);
        this.damageOverlay.Construct(0f, 0f, Data.instance.SpriteSubmarineDamage, false);
        this.setStartHealth(4f);
        this.propelerDamageMulti = 0.25f;
        this.killPoints = 20f;
        this.difficulty = 0.5f;
        this.deathName = "SUBMARINE";
        this.partsScale = 1.2f;
        this.damage = SMALL_DAMAGE_30;
        this.isFlying = false;
        this.laserTurret = FlxNew.Create<LaserSubmarineTurret>(false);
        // Here the turret is constructed with this submarine as its owner before the reset and
        // onDequip pair.
        this.laserTurret.Construct(this);
        this.laserTurret.reset();
        this.laserTurret.onDequip();
        this.chargeOverlay = FlxNew.Create<ChargeOverlay>(false);
        this.chargeOverlay.Construct(0f, 0f, null, false);
    }
}
