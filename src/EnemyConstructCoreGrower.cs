/*
 * Boss core variant that only grows a shield of Boss1BubbleNormal bubbles. It spawns them on a
 * fast timer at angles snapped to 30 degrees. Each new bubble is pushed outward in 30-pixel steps
 * until no neighbour lies within 20 pixels. Shooting and bubble separation are overridden with
 * empty methods.
 */
using System;
using System.Linq;
using UnityEngine;
using Rewired;
using DG.Tweening;
public class EnemyConstructCoreGrower : EnemyConstructCore
{
          public void Construct()
          {
            base.Construct();
            loadGraphic(Data.instance.SpriteEnemyBoss2PartNormal, false, false, 0, 0);
            setStartHealth(40);
            killValue = 1;
          }
          public override void reset()
          {
            // After base.reset, reset sets the shield cap to 2000, shieldSpawnSpeedMulti to 0.5
            // and the shoot timer to ten million, and clears both phase values.
            base.reset();
            maxShieldRadius = 2000;
            shieldSpawnSpeedMulti = 0.5f;
            shootActionTimer = 10000000.0f;
            phase = 0;
            randomPhase = 0;
          }
          protected override void spawnBubble()
          {
            this.maxShieldRadius = 2000;
            // The spawn timer drops at 2.5 times spawnBubblesSpeed per unit of timeElapsed. In
            // hard mode the extra subtraction below makes it 3.5 times.
            this.spawnTimer = (spawnTimer - spawnBubblesSpeed * 2.5f * timeElapsed);
            if (Level.isHardMode)
            {
              this.spawnTimer = this.spawnTimer - this.spawnBubblesSpeed * timeElapsed;
            }
            if (this.spawnTimer <= 0)
            {
                // The interval is added rather than assigned, so overshoot below zero carries into
                // the next spawn. scaleclamp receives shieldSpawnSpeedMulti for both of its output
                // ends.
                this.spawnTimer = this.spawnTimer + this.scaleclamp(this.bubbles.countLiving(), this.minShieldCount, this.maxShieldCount, this.shieldSpawnSpeedMulti, this.shieldSpawnSpeedMulti);
                Boss1Bubble bubble = this.basicBubbles.recycleFromThis(0);
                // basicBubbles must yield Boss1BubbleNormal instances. A pooled bubble is
                // constructed only the first time it is used, but reset on every reuse.
                if (bubble._constructed == false)
                {
                  (bubble as Boss1BubbleNormal).Construct();
                }
                (bubble as Boss1BubbleNormal).reset();
                bubble.comboMulti = 100;
                bubble.killValue = 0.01f;
                // The random term is multiplied by 0, so the angle is exactly the picked element.
                // The next line snaps it down to a multiple of 30, e.g. 75 becomes 60.
                float spawnAngle = Boss1.spawnAngles.getRndElement(true, false) + 0 * randomRange(10, -10);
                spawnAngle = spawnAngle - spawnAngle % 30;
                float distance = 45;
                bool overlapping = true;
                // Placement starts at 45 pixels. Any living bubble within 20 pixels of the
                // candidate point pushes the distance out by 30 and restarts the scan, so the
                // bubble lands on the first free ring of 45, 75, 105 and so on.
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
                            distance = distance + 30;
                            overlapping = true;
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
                // The bubble joins both this core's list and the global enemies group, and one
                // update runs on it right away.
                this.bubbles.add(bubble);
                game.enemies.add(bubble);
                bubble.update();
            }
          }

          /// <summary>
          /// These empty overrides mean this core never separates its bubbles and never performs a
          /// shoot action.
          /// </summary>
          protected override void CheckIsBubbleSeparated()
          {
          }

          protected override void separateAllBubbles()
          {
          }
          
          protected override void shootAction()
          {
          }
          
          public override void update()
          {
              base.update();
          }
}
