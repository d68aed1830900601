/*
 * Builds a modal confirmation from a dimmed full-screen backdrop, a centred panel, and yes/no
 * buttons at fixed offsets from the panel. Both buttons first run the optional onClosed callback;
 * yes then runs the reset callback.
 */
using System;
using UnityEngine;

public class ResetDataWarning : FlxGroup
{
  private FlxSprite background;
  private Flixel.Button yesButton;
  private Flixel.Button noButton;
  private Action OnResetData;
  private Action onClosed;

  public void Construct(Action resetData, float x, float y, Action onClosed = null)
  {
    this.Construct(0);
    this.OnResetData = resetData;
    this.scrollFactorX = this.scrollFactorY = 0.0f;
    FlxSprite flxSprite = FlxNew.Create<FlxSprite>(false);
    flxSprite.Construct(0.0f, 0.0f, (Sprite) null, false);
    flxSprite.loadGraphic(Data.instance.SpriteDotBlack, false, false, 0, 0);
    // The one-dot black sprite is stretched to the camera's upscaled width and the game height to
    // cover the screen.
    flxSprite.scaleX = (float) FlxG.camera.realCamera.upscaledWidth;
    flxSprite.scaleY = (float) FlxG.height;
    flxSprite._x = FlxG.center;
    flxSprite._y = FlxG.center;
    this.add((FlxBasic) flxSprite);
    flxSprite.alpha = 0.8f;
    this.background = FlxNew.Create<FlxSprite>(false);
    this.background.Construct(x, y, Data.instance.SpriteResetDataWarning, false);
    this.add((FlxBasic) this.background);
    this.background._x = FlxG.center;
    this.background._y = FlxG.center - 140f + 8f - 20f;
    // x and y are overwritten with the panel's position after centring, so the values passed in
    // only set where it was first constructed.
    x = this.background.x;
    y = this.background.y;
    this.yesButton = FlxNew.Create<Flixel.Button>(false);
    // Button offsets from the panel corner are truncated to whole units.
    this.yesButton.Construct((float) (int) ((double) this.background.x + 39.0), (float) (int) ((double) this.background.y + 110.0), Data.instance.SpriteResetDataYes, new Action(this.OnSelectedYes), string.Empty, true);
    this.add((FlxBasic) this.yesButton);
    this.noButton = FlxNew.Create<Flixel.Button>(false);
    this.noButton.Construct((float) (int) ((double) this.background.x + 191.0), (float) (int) ((double) this.background.y + 110.0), Data.instance.SpriteResetDataNo, new Action(this.OnSelectedNo), string.Empty, true);
    this.add((FlxBasic) this.noButton);
    this.onClosed = onClosed;
  }

  public void OnSelectedYes()
  {
    this.OnSelected();
    // OnResetData is invoked without a null check, so a resetData callback must be supplied.
    this.OnResetData();
  }

  public void OnSelectedNo() => this.OnSelected();

  private void OnSelected()
  {
    if (this.onClosed == null)
      return;
    this.onClosed();
  }
}
