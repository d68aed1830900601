/*
 * Shows one goal-progress icon that can appear after a delay, receive a copy that flies into it
 * when progress is collected, fail by dropping a falling copy, or flash when all are collected.
 * Collect picks a start point from the level goal type and resets t. Draw then moves completedIcon
 * from there toward this icon over half a second, plays the progress sound and switches to the
 * collected frame. Deactivate spawns a separate dying ProgressIcon that update drops, spins and
 * fades until it stops existing.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class ProgressIcon : FlxSprite
{
  public static int TYPE_TIME = 1;
  public static int TYPE_SCORE = 2;
  public static int TYPE_ALLY = 3;
  public static int TYPE_KILL = 0;
  /// <summary>
  /// The frame each name maps to is set in Construct and does not follow the digit: empty uses
  /// frame 1, collected 0, failed 2 and completed 3.
  /// </summary>
  public static string ANIMATION_EMPTY = "0";
  public static string ANIMATION_COLLECTED = "1";
  public static string ANIMATION_COMPLETED = "2";
  public static string ANIMATION_FAILED = "3";
  public CompletedProgressIcon completedIcon;
  private UnityEngine.Sprite[] sprites;
  private bool dying;
  private float dyingTimer;
  private bool showOnStartFlag;
  private float showOnStartDelayTimer;
  /// <summary>
  /// Static and shared by every icon; Collect reads whatever position was last written here for
  /// kill-type goals.
  /// </summary>
  public static float lastEnemyKilledPositionX;
  public static float lastEnemyKilledPositionY;
  private float startX;
  private float startY;
  private float targetX;
  private float targetY;
  /// <summary>
  /// Seconds since Collect, driving the fly-in in draw.
  /// </summary>
  protected float t;
  protected float lastDistance = 100000f;
  /// <summary>
  /// Set once the fly-in finishes; while true, draw neither moves nor draws completedIcon.
  /// </summary>
  protected bool activated;

  public void Construct(UnityEngine.Sprite[] sprites)
  {
    this.Construct(0.0f, 0.0f, (Sprite) null, false);
    this.sprites = sprites;
    this.loadGraphic(sprites, true, false, 0, 0);
    this.animation.add(ProgressIcon.ANIMATION_EMPTY, new List<int>((IEnumerable<int>) new int[1]
    {
      1
    }), 0, true);
    this.animation.add(ProgressIcon.ANIMATION_COLLECTED, new List<int>((IEnumerable<int>) new int[1]{ 0 }), 0, true);
    this.animation.add(ProgressIcon.ANIMATION_FAILED, new List<int>((IEnumerable<int>) new int[1]
    {
      2
    }), 0, true);
    this.animation.add(ProgressIcon.ANIMATION_COMPLETED, new List<int>((IEnumerable<int>) new int[1]
    {
      3
    }), 0, true);
    this.animation.play(ProgressIcon.ANIMATION_EMPTY, false, 0);
    this.completedIcon = FlxNew.Create<CompletedProgressIcon>(false);
    this.completedIcon.Construct(0.0f, 0.0f, (Sprite) null, false);
    // completedIcon shares the same sprites, loaded at 16 by 16, and starts hidden on the
    // collected frame.
    this.completedIcon.loadGraphic(sprites, true, false, 16, 16);
    this.completedIcon.animation.add(ProgressIcon.ANIMATION_EMPTY, new List<int>((IEnumerable<int>) new int[1]
    {
      1
    }), 0, true);
    this.completedIcon.animation.add(ProgressIcon.ANIMATION_COLLECTED, new List<int>((IEnumerable<int>) new int[1]
    {
      0
    }), 0, true);
    this.completedIcon.animation.add(ProgressIcon.ANIMATION_FAILED, new List<int>((IEnumerable<int>) new int[1]
    {
      2
    }), 0, true);
    this.completedIcon.animation.add(ProgressIcon.ANIMATION_COMPLETED, new List<int>((IEnumerable<int>) new int[1]
    {
      3
    }), 0, true);
    this.completedIcon.animation.play(ProgressIcon.ANIMATION_COLLECTED, false, 0);
    this.completedIcon.visible = false;
    this.shakesOpposite = this.completedIcon.shakesOpposite = false;
  }

  /// <summary>
  /// Keeps the icon undrawn until update counts the delay down to zero, then makes it visible.
  /// </summary>
  public void showOnStart(float delay)
  {
    this.showOnStartFlag = true;
    this.showOnStartDelayTimer = delay;
  }

  public void hideOnStart()
  {
    this.visible = false;
    this.showOnStartFlag = false;
  }

  /// <summary>
  /// Chooses where the flying copy starts from the level's goal type. For a kill goal with the last
  /// kill at (300, 120) it starts at (340, 120); any goal type not listed starts 40 to the right of
  /// the player.
  /// </summary>
  public void Collect()
  {
    this.completedIcon.visible = true;
    if ((double) this.level.goalType == (double) Level.GOAL_SCORE)
    {
      this.completedIcon._x = this.game.menu.comboText._x;
      this.completedIcon._y = this.game.menu.comboText._y;
    }
    else if ((double) this.level.goalType == (double) Level.GOAL_KILL_ALL || (double) this.level.goalType == (double) Level.GOAL_KILL_WITH_PROPELLERS || (double) this.level.goalType == (double) Level.GOAL_KILL_SOLDIERS_WITH_PROPELLERS || (double) this.level.goalType == (double) Level.GOAL_KILL_WITH_GUN || (double) this.level.goalType == (double) Level.GOAL_KILL_WITH_OVERDRIVE)
    {
      this.completedIcon._x = ProgressIcon.lastEnemyKilledPositionX + 40f;
      this.completedIcon._y = ProgressIcon.lastEnemyKilledPositionY;
    }
    else if ((double) this.level.goalType == (double) Level.GOAL_SURVIVE_X_SECONDS || (double) this.level.goalType == (double) Level.GOAL_GATHER_ENERGY_FROM_TOWERS || (double) this.level.goalType == (double) Level.GOAL_PROTECT_X_TOWERS)
    {
      this.completedIcon._x = this._x - 50f;
      this.completedIcon._y = this._y - 50f;
    }
    else if ((double) this.level.goalType == (double) Level.GOAL_KILL_BOSS)
    {
      this.completedIcon._x = this.player._x;
      this.completedIcon._y = this.player._y;
    }
    else
    {
      this.completedIcon._x = this.player._x + 40f;
      this.completedIcon._y = this.player._y;
    }
    // startX/startY fix the flight origin. Draw interpolates toward this icon's current _x/_y, so
    // the copy still lands if the icon moves.
    this.startX = this.completedIcon._x;
    this.startY = this.completedIcon._y;
    this.targetX = this._x;
    this.targetY = this._y;
    this.t = 0.0f;
  }

  /// <summary>
  /// Resets this icon to empty in place. A new icon on the failed frame is added to the menu's
  /// falling group with dying set and a downward speed of 100 to 150, so its own update drops and
  /// fades it.
  /// </summary>
  public void Deactivate()
  {
    this.completedIcon.visible = false;
    this.completedIcon.velocity.x = this.completedIcon.velocity.y = 0.0f;
    this.activated = false;
    this.animation.play(ProgressIcon.ANIMATION_EMPTY, false, 0);
    ProgressIcon progressIcon = FlxNew.Create<ProgressIcon>(false);
    progressIcon.Construct(this.sprites);
    progressIcon.animation.play(ProgressIcon.ANIMATION_FAILED, false, 0);
    progressIcon._x = this._x;
    progressIcon._y = this._y;
    this.game.menu.fallingProgressIconsGroup.add(progressIcon);
    progressIcon.dying = true;
    progressIcon.velocity.y = this.randomRange(100f, 150f);
  }

  public void FlashWhenAllCollected()
  {
    this.animation.play(ProgressIcon.ANIMATION_COMPLETED, false, 0);
    this.completedIcon.visible = false;
    // Completed frame plus a looping grow-and-shrink pulse on this icon; the flying copy is
    // hidden.
    UTween.growAndShrinkSequence((FlxSprite) this, 0.6f, 0.9f, 1.1f, 100000);
  }

  public override void update()
  {
    if (this.dying)
    {
      // A dying copy accelerates downward, spins at a rate equal to its fall speed, fades over
      // dyingTimer 2 to 3 seconds and stops existing after 3.
      this.velocity.y += this.totalVelocity() * this.timeElapsed;
      this.angularVelocity = this.velocity.y;
      this.dyingTimer += this.timeElapsed;
      this.alpha = this.scaleclamp(this.dyingTimer, 2f, 3f, 1f, 0.0f);
      if ((double) this.dyingTimer > 3.0)
        this.exists = false;
    }
    else if (this.showOnStartFlag)
    {
      // showOnStart's delay only counts down when the icon is not dying.
      this.showOnStartDelayTimer -= this.timeElapsed;
      if ((double) this.showOnStartDelayTimer <= 0.0)
      {
        this.showOnStartFlag = false;
        this.visible = true;
      }
    }
    base.update();
  }

  public override void draw()
  {
    // A hidden or still-delayed icon draws nothing, and neither does its flying copy.
    if (this.showOnStartFlag || !this.visible)
      return;
    base.draw();
    if (!this.completedIcon.visible || this.activated)
      return;
    // t runs from 0 to 0.5 seconds, mapped onto start-to-current position on each axis.
    float flyDuration = 0.5f;
    this.t += this.timeElapsed;
    this.completedIcon._x = this.scaleclamp(this.t, 0.0f, flyDuration, this.startX, this._x);
    this.completedIcon._y = this.scaleclamp(this.t, 0.0f, flyDuration, this.startY, this._y);
    if ((double) this.t > (double) flyDuration)
    {
      this.activated = true;
      this.completedIcon._x = this._x;
      this.completedIcon._y = this._y;
      // The sound index is percentageComplete times the last index of SFX.progressSounds, floored;
      // 0.5 with 5 sounds gives floor(0.5 * 4) = 2.
      SFX.GainedProgressTowardsMissionGoal(UMath.floor(this.level.percentageComplete * (float) (SFX.progressSounds.Count - 1)));
      this.completedIcon.scaleX = this.completedIcon.scaleY = 1f;
      this.completedIcon.angle = this.completedIcon.angularVelocity = 0.0f;
      this.animation.play(ProgressIcon.ANIMATION_COLLECTED, false, 0);
    }
    // completedIcon is updated and drawn here, only while it is visible and still flying.
    this.completedIcon.update();
    this.completedIcon.draw();
  }

  /// <summary>
  /// Destroys the owned completedIcon before the base cleanup and clears the reference.
  /// </summary>
  public override void destroy()
  {
    if ((UnityEngine.Object) this.completedIcon != (UnityEngine.Object) null)
      this.completedIcon.destroy();
    this.completedIcon = (CompletedProgressIcon) null;
    base.destroy();
  }
}
