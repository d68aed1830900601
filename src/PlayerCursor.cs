/*
 * Draws a cursor sprite that follows the mouse and picks its frame on each draw from what it
 * overlaps during that frame. Other code sets the overlap flags during the frame, and draw reads
 * them to choose a MOUSE_STATE through setState. Draw then moves the sprite to the mouse, draws it
 * and, in game, the ammo text, and clears the flags so they must be set again next frame. In game
 * the frame shows the player's power ammo level; on the map and title screens it shows pointer
 * frames instead. A grow-and-shrink tween starts on entering a clickable state, and the static
 * instance lets other screens read shown.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using Flixel;

public class PlayerCursor : FlxSprite
{
  /// <summary>
  /// Animation names for the pointer states; the ammo-level animations are named by their frame
  /// index instead.
  /// </summary>
  private static string CURSOR = "CURSOR";
  private static string CURSOR_ANIMATED = "CURSOR_ANIMATED";
  private static string MOUSE_NORMAL = "MOUSE_NORMAL";
  private static string MOUSE_LEFT_BUTTON_CLICKABLE = "MOUSE_LEFT_BUTTON_CLICKABLE";
  private static string MOUSE_LEFT_BUTTON_CLICKABLE_ACCEPT = "MOUSE_LEFT_BUTTON_CLICKABLE_ACCEPT";
  private static string MOUSE_LEFT_BUTTON_CLICKABLE_BACK = "MOUSE_LEFT_BUTTON_CLICKABLE_BACK";
  private static string MOUSE_LEFT_BUTTON_CLICKABLE_DRAGGABLE = "MOUSE_LEFT_BUTTON_CLICKABLE_DRAGGABLE";
  private static string MOUSE_DRAGGING = "MOUSE_DRAGGING";
  private static string MOUSE_LEFT_BUTTON_CLICK_TO_START = "MOUSE_LEFT_BUTTON_CLICK_TO_START";
  private bool _isOverlapingButton;
  private bool _isOverlappingExitZone;
  public bool isOverlappingStartTaskZone;
  public bool disableText;
  public bool scrollingDisabled;
  private int lastAnimationIndex = -1;
  /// <summary>
  /// Number of ammo-level frames, 0 to 8; the pointer-state animations use frames from totalFrames
  /// + 1 upward.
  /// </summary>
  private int totalFrames = 9;
  private float normalScale = 1.1f;
  private GameText ammoText;
  private DG.Tweening.Sequence growAndShrinkOnOverlap;
  private bool isInGame = true;
  private MOUSE_STATE mouseState = MOUSE_STATE.CURSOR_ANIMATED;
  private MOUSE_STATE lastMouseState = MOUSE_STATE.CURSOR_ANIMATED;
  public static PlayerCursor instance;
  public bool isMap;
  public bool isTitleScreenOrLanguageScreen;
  /// <summary>
  /// Static, so the visible flag carries across every PlayerCursor and screen.
  /// </summary>
  private static bool _shown = true;

  public bool isOverlapingButton
  {
    get => this._isOverlapingButton;
    set => this._isOverlapingButton = value;
  }

  public bool isOverlappingExitZone
  {
    get => this._isOverlappingExitZone;
    set => this._isOverlappingExitZone = value;
  }

  /// <summary>
  /// Registers this object as the static instance first. It then builds one looping single-frame
  /// animation per ammo level ("0" to "8") and one per pointer state, each offset past the ammo
  /// frames.
  /// </summary>
  public void Construct(bool isInGame = true)
  {
    PlayerCursor.instance = this;
    this.isInGame = isInGame;
    this.Construct(0.0f, 0.0f, (Sprite) null, false);
    this.loadGraphic(Data.instance.SpriteCursor, true, false, 0, 0);
    for (int index = 0; index < this.totalFrames; ++index)
      this.animation.add(index.ToString(), new List<int>((IEnumerable<int>) new int[1]
      {
        index
      }), 30, true);
    this.animation.add(PlayerCursor.MOUSE_NORMAL, new List<int>((IEnumerable<int>) new int[1]
    {
      this.totalFrames + 1
    }), 30, true);
    this.animation.add(PlayerCursor.MOUSE_LEFT_BUTTON_CLICKABLE, new List<int>((IEnumerable<int>) new int[1]
    {
      this.totalFrames + 2
    }), 30, true);
    this.animation.add(PlayerCursor.MOUSE_LEFT_BUTTON_CLICKABLE_ACCEPT, new List<int>((IEnumerable<int>) new int[1]
    {
      this.totalFrames + 3
    }), 30, true);
    this.animation.add(PlayerCursor.MOUSE_LEFT_BUTTON_CLICKABLE_BACK, new List<int>((IEnumerable<int>) new int[1]
    {
      this.totalFrames + 4
    }), 30, true);
    this.animation.add(PlayerCursor.MOUSE_LEFT_BUTTON_CLICKABLE_DRAGGABLE, new List<int>((IEnumerable<int>) new int[1]
    {
      this.totalFrames + 5
    }), 30, true);
    this.animation.add(PlayerCursor.MOUSE_DRAGGING, new List<int>((IEnumerable<int>) new int[1]
    {
      this.totalFrames + 6
    }), 30, true);
    this.animation.add(PlayerCursor.MOUSE_LEFT_BUTTON_CLICK_TO_START, new List<int>((IEnumerable<int>) new int[1]
    {
      this.totalFrames + 7
    }), 30, true);
    this.ammoText = FlxNew.CreateText<GameText>(false);
    this.ammoText.Construct(0.0f, 0.0f, 20f, string.Empty, 16, "center", 0U, string.Empty, BlendModes.BlendMode.NORMAL);
    this.shakesOpposite = ammoText.shakesOpposite = false;
    // Built once and paused straight away; setState plays it on entering a clickable state and
    // pauses it on leaving MOUSE_LEFT_BUTTON_CLICKABLE.
    this.growAndShrinkOnOverlap = UTween.growAndShrinkSequence((FlxSprite) this, 0.25f, 1f, 1.2f, 1000000);
    this.growAndShrinkOnOverlap.Pause<DG.Tweening.Sequence>();
    this.autoOrdering = false;
    this.z = -1E+07f;
  }

  /// <summary>
  /// Stores the new state and plays its frame. It handles the tween by comparing against
  /// lastMouseState, which is updated last so every check here sees the previous frame's state.
  /// </summary>
  private void setState(MOUSE_STATE mouseState)
  {
    this.mouseState = mouseState;
    if (mouseState == MOUSE_STATE.CURSOR_ANIMATED)
    {
      // Color is 0 unless game.forceCursorVisible is set.
      this.color = !this.game.forceCursorVisible ? 0U : 16777215U;
      this.scaleY = this.scaleX = this.normalScale;
      // Example: powerAmmo 3 of maxPowerAmmo 6 gives round(8 * 0.5) = 4 and frame 8 - 4 = 4. Full
      // ammo shows frame 0 and empty ammo frame 8, and the clamps below keep ratios outside 0..1
      // in range.
      int ammoFrameIndex = this.totalFrames - 1 - UMath.round((float) (this.totalFrames - 1) * (this.player.powerAmmo / this.player.maxPowerAmmo));
      if (ammoFrameIndex < 0)
        ammoFrameIndex = 0;
      if (ammoFrameIndex > this.totalFrames - 1)
        ammoFrameIndex = this.totalFrames - 1;
      this.lastAnimationIndex = ammoFrameIndex;
      this.animation.play(ammoFrameIndex.ToString(), false, 0);
    }
    else if (mouseState == MOUSE_STATE.MOUSE_LEFT_BUTTON_CLICKABLE)
    {
      this.color = 16777215U;
      this.animation.play(PlayerCursor.MOUSE_LEFT_BUTTON_CLICKABLE, false, 0);
      if (this.lastMouseState != mouseState)
        this.growAndShrinkOnOverlap.Play<DG.Tweening.Sequence>();
    }
    else if (mouseState == MOUSE_STATE.MOUSE_LEFT_BUTTON_CLICK_TO_START)
    {
      this.color = 16777215U;
      this.animation.play(PlayerCursor.MOUSE_LEFT_BUTTON_CLICK_TO_START, false, 0);
      if (this.lastMouseState != mouseState)
        this.growAndShrinkOnOverlap.Play<DG.Tweening.Sequence>();
    }
    else if (mouseState == MOUSE_STATE.MOUSE_LEFT_BUTTON_CLICKABLE_DRAGGABLE)
    {
      this.color = 16777215U;
      this.animation.play(PlayerCursor.MOUSE_LEFT_BUTTON_CLICKABLE_DRAGGABLE, false, 0);
    }
    else if (mouseState == MOUSE_STATE.MOUSE_DRAGGING)
    {
      this.color = 16777215U;
      this.animation.play(PlayerCursor.MOUSE_DRAGGING, false, 0);
    }
    else if (mouseState == MOUSE_STATE.MOUSE_NORMAL)
    {
      this.color = 16777215U;
      this.animation.play(PlayerCursor.MOUSE_NORMAL, false, 0);
    }
    else if (mouseState == MOUSE_STATE.MOUSE_LEFT_BUTTON_CLICKABLE_BACK)
    {
      this.color = 16777215U;
      this.animation.play(PlayerCursor.MOUSE_LEFT_BUTTON_CLICKABLE_BACK, false, 0);
    }
    // Pausing the tween can leave the sprite mid-pulse, so on moving off
    // MOUSE_LEFT_BUTTON_CLICKABLE the scale is restored to normalScale.
    if (this.lastMouseState == MOUSE_STATE.MOUSE_LEFT_BUTTON_CLICKABLE && mouseState != this.lastMouseState)
    {
      this.growAndShrinkOnOverlap.Pause<DG.Tweening.Sequence>();
      this.scaleY = this.scaleX = this.normalScale;
      this.lastAnimationIndex = 10000;
    }
    this.lastMouseState = mouseState;
  }

  /// <summary>
  /// In the gamepad-only build the cursor reads as hidden, and can only be set hidden, while
  /// FlxMouse.forceShowMouseTimer is negative. Otherwise the static _shown flag decides.
  /// </summary>
  public bool shown
  {
    get => !Const.GAMEPAD_ONLY_VERSION || (double) FlxMouse.forceShowMouseTimer >= 0.0 ? PlayerCursor._shown : false;
    set
    {
      if (Const.GAMEPAD_ONLY_VERSION && (double) FlxMouse.forceShowMouseTimer < 0.0)
        PlayerCursor._shown = false;
      else
        PlayerCursor._shown = value;
    }
  }

  /// <summary>
  /// Runs once per frame. It updates visibility from the active input device, picks the state from
  /// this frame's overlap flags, follows the mouse and draws, then clears the flags.
  /// </summary>
  public override void draw()
  {
    if (this.shown)
    {
      // A joystick becoming the active device hides the cursor, and on the map and title screens
      // any key press hides it too. The mouse becoming the active device shows it again.
      if (Controls.input != null && Controls.input.activeControllerType == GameInputType.Joystick)
        this.shown = false;
      if (this.isMap || this.isTitleScreenOrLanguageScreen)
      {
        if (UnityEngine.Input.anyKeyDown)
          this.shown = false;
      }
    }
    else if (Controls.input != null && Controls.input.activeControllerType == GameInputType.Mouse)
      this.shown = true;
    // On the map a button overlap is dropped while entering a mission is disabled, and the
    // drag-scroll disable timer is reset to 0.
    if (this.isMap && this.isOverlapingButton && !LevelSelectionScreen.instance.isEnteringMissionEnabled)
    {
      this.isOverlapingButton = false;
      ScrollMapByDragging.instance.disableTimer = 0.0f;
    }
    if (!this.isOverlapingButton)
    {
      if (this.isInGame)
      {
        this.setState(MOUSE_STATE.CURSOR_ANIMATED);
      }
      else
      {
        // The map and title-screen checks are separate ifs, so if both flags are set the
        // title-screen state, applied second, wins.
        if (this.isMap)
        {
          if (this.isOverlappingExitZone)
            this.setState(MOUSE_STATE.MOUSE_LEFT_BUTTON_CLICKABLE_BACK);
          else if (!this.scrollingDisabled && LevelSelectionScreen.instance.interactionAllowed())
          {
            if (FlxG.mouse.pressed)
              this.setState(MOUSE_STATE.MOUSE_DRAGGING);
            else
              this.setState(MOUSE_STATE.MOUSE_LEFT_BUTTON_CLICKABLE_DRAGGABLE);
          }
          else
            this.setState(MOUSE_STATE.MOUSE_NORMAL);
        }
        if (this.isTitleScreenOrLanguageScreen)
        {
          if (this.isOverlappingExitZone)
            this.setState(MOUSE_STATE.MOUSE_LEFT_BUTTON_CLICKABLE_BACK);
          else
            this.setState(MOUSE_STATE.MOUSE_NORMAL);
        }
      }
    }
    else
    {
      // Overlapping a button always gives a clickable pointer; the start-task zone flag only
      // selects the click-to-start variant.
      if (!this.isOverlappingStartTaskZone)
        this.setState(MOUSE_STATE.MOUSE_LEFT_BUTTON_CLICKABLE);
      else
        this.setState(MOUSE_STATE.MOUSE_LEFT_BUTTON_CLICK_TO_START);
    }
    // The position is copied from the mouse's world position every frame, even while the cursor is
    // hidden.
    Point worldPosition = FlxG.mouse.getWorldPosition((FlxCamera) null, null);
    this._x = worldPosition.x;
    this._y = worldPosition.y;
    if (this.shown)
    {
      if (!Const.DISABLE_HUD_WHEN_TAKING_SCREENSHOTS)
        base.draw();
      if (!this.isOverlapingButton && this.isInGame)
      {
        this.ammoText._x = this._x;
        this.ammoText._y = this._y;
        // The count is powerAmmo times 10, rounded by Math.Round's to-even rule; 0.25 gives 2.5,
        // which becomes "2".
        this.ammoText.text = Math.Round((double) (this.player.powerAmmo * 10f)).ToString();
        if (!this.disableText && !Const.DISABLE_HUD_WHEN_TAKING_SCREENSHOTS)
          this.ammoText.draw();
      }
    }
    // Overlaps only count for the frame they are set in, so anything setting these flags must do
    // so before draw runs each frame.
    this.isOverlapingButton = false;
    this.isOverlappingExitZone = false;
    this.isOverlappingStartTaskZone = false;
  }
}
