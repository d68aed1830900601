/*
 * Boss core variant that keeps a small shield of Boss1BubbleNormal bubbles and periodically
 * separates them. reset picks the shield radius from randomPhase. spawnBubble adds bubbles at
 * snapped angles and resolves overlaps against maxShieldRadius. shootAction calls
 * separateAllBubbles on a fixed timer of 3.
 */
using System;
using System.Linq;
using UnityEngine;
using Rewired;
using DG.Tweening;

public class EnemyConstructCoreShieldsAndBullets : EnemyConstructCore
{
        public void Construct()
        {
            base.Construct();
            loadGraphic(Data.instance.SpriteEnemyBoss2PartNormal, false, false, 0, 0);
            setStartHealth(20);
        }
        public override void reset()
        {
            base.reset();
            // randomPhase 0 gives radius 40, 2 gives 16 and any other value gives 20. The shoot
            // timer starts at 1 plus UMath.random().
            if (randomPhase == 0)
            {
                maxShieldRadius = 40;
            }
            else if (randomPhase == 2)
            {
                maxShieldRadius = 16;
            }
            else
            {
                maxShieldRadius = 20;
            }
            shootActionTimer = 1 + UMath.random();
        }
        protected override void spawnBubble()
        {
            // The timer drops at spawnBubblesSpeed per unit of timeElapsed, and the second
            // subtraction doubles that in hard mode.
            this.spawnTimer = (spawnTimer - spawnBubblesSpeed * timeElapsed);
            if (Level.isHardMode)
            {
              this.spawnTimer = this.spawnTimer - this.spawnBubblesSpeed * timeElapsed;
            }
            if (this.spawnTimer <= 0)
            {
                // Adding the interval keeps any overshoot below zero for the next spawn.
                this.spawnTimer = this.spawnTimer + this.scaleclamp(this.bubbles.countLiving(), this.minShieldCount, this.maxShieldCount, this.shieldSpawnSpeedMulti, this.shieldSpawnSpeedMulti);
                Boss1Bubble bubble = this.basicBubbles.recycleFromThis(0);
                if (bubble._constructed == false)
                {
                  (bubble as Boss1BubbleNormal).Construct();
                }
                (bubble as Boss1BubbleNormal).reset();
                // The random term is multiplied by 0; the picked angle is then snapped down to a
                // multiple of 30.
                float spawnAngle = Boss1.spawnAngles.getRndElement(true, false) + 0 * randomRange(10, -10);
                spawnAngle = spawnAngle - spawnAngle % 30;
                float distance = 60;
                bool overlapping = true;
                while (overlapping)
                {
                    overlapping = false;
                    int i = 0;
                    while (i < this.bubbles.members.Count)
                    {
                        Boss1Bubble other = this.bubbles.members[i];
                        float checkX = this._x + lengthdir_x(distance, spawnAngle + this.formationAngle);
                        float checkY = this._y + lengthdir_y(distance, spawnAngle + this.formationAngle);
                        if (other != null && other.exists && other != bubble && other.distanceTo(checkX, checkY) < 20)
                        {
                            // Candidates start at 60, beyond each radius reset assigns (40, 16,
                            // 20). So with those radii, the first bubble found within 20 pixels is
                            // removed and the new bubble takes its spot at 60. With
                            // maxShieldRadius at 70, for example, the distance first steps to 90,
                            // and the next overlap there removes the other bubble.
                            if (distance > this.maxShieldRadius)
                            {
                                other.exists = false;
                            }
                            else
                            {
                                distance = distance + 30;
                                overlapping = true;
                            }
                            // Only the first overlapping bubble is handled per pass, and the outer
                            // loop repeats only when the distance was stepped out.
                            break;
                        }
                        i++;
                    }
                }
                bubble._x = this._x + lengthdir_x(distance, spawnAngle + this.formationAngle);
                bubble._y = this._y + lengthdir_y(distance, spawnAngle + this.formationAngle);
                bubble.startAngle = spawnAngle;
                bubble.startDistance = distance;
                bubble.parentBoss = this;
                this.bubbles.add(bubble);
                game.enemies.add(bubble);
                bubble.update();
            }
        }
          protected override void shootAction()
          {
            // The random term is multiplied by 0, so the timer is always reset to 3, and each
            // action calls separateAllBubbles.
            shootActionTimer = 3 + UMath.random() * 0;
            separateAllBubbles();
          }
          
          public override void update()
          {
              base.update();
          }
}
