/*
 * Hosts the settings overlay: a dimmed backdrop, a panel, a close button and a main menu whose
 * actions swap in one sub-menu at a time. Open registers the group for exclusive input and top
 * drawing, and Close undoes both; currentOpenedGroup is the menu that keyboard navigation targets.
 * selectedGroupIndex 0 gives focus to the back button and 1 to the current menu. justOpened makes
 * Close and every show method do nothing until the end of the next update, which clears it, and
 * the static MENU_ values publish the panel layout.
 */
using System;
using UnityEngine;

public class SettingsGroup : FlxGroup
{
  public bool isCreditsOnly;
  private FlxSprite blackBKG;
  public FlxSprite blackOverlay;
  public FlxSprite bkg;
  public Flixel.Button backButton;
  private CreditsGroup creditsGroup;
  private MenuGraphicsGroup graphicsGroup;
  private MenuMusicsGroup musicGroup;
  private MenuControlsGroup controlsGroup;
  private MenuGameplayGroup gameplayGroup;
  private MainMenuGroup mainMenuGroup;
  private MenuSytenixGroup sytenixMenuGroup;
  private MenuStatsGroup statsMenuGroup;
  private bool isInGame;
  /// <summary>
  /// Panel layout, set during setupMenu; the text area starts 110 right of and 32 below the panel
  /// corner and is 110 narrower than the panel.
  /// </summary>
  public static float MENU_X;
  public static float MENU_Y;
  public static float MENU_WIDTH;
  public static float MENU_TEXT_X;
  public static float MENU_TEXT_Y;
  public static float MENU_TEXT_WIDTH;
  public static SettingsGroup instance;
  public int selectedGroupIndex;
  public bool disableKeyboardNavigationForOneFrame;
  public bool justOpened;
  private bool disableExitUntilFullyShown;
  public MenuGroup currentOpenedGroup;

  /// <summary>
  /// With focus on the back button, left or right moves it to the menu, up selects the menu's last
  /// element and down its first. The disableKeyboardNavigationForOneFrame flag skips this for a
  /// single call and is cleared at the end.
  /// </summary>
  private void updateKeyboardNavigation()
  {
    if (this.selectedGroupIndex == 0 && !this.disableKeyboardNavigationForOneFrame)
    {
      if (Controls.MENU_MOVE_LEFT || Controls.MENU_MOVE_RIGHT)
      {
        SFX.ButtonHovers();
        this.selectedGroupIndex = 1;
      }
      if (Controls.MENU_MOVE_UP)
      {
        SFX.ButtonHovers();
        this.selectedGroupIndex = 1;
        this.currentOpenedGroup.selectedElementIndex = this.currentOpenedGroup.navigationElements.Count - 1;
      }
      if (Controls.MENU_MOVE_DOWN)
      {
        SFX.ButtonHovers();
        this.selectedGroupIndex = 1;
        this.currentOpenedGroup.selectedElementIndex = 0;
      }
    }
    // With the cursor hidden, keys drive focus and Enter activates the back button. With it shown,
    // hovering the back button decides selectedGroupIndex and navigation highlights are cleared.
    if (!PlayerCursor.instance.shown)
    {
      if (this.selectedGroupIndex == 0)
      {
        this.backButton.isSelectedByNavigation = true;
        this.currentOpenedGroup.resetCheckedButtons();
        if (Controls.MENU_ENTER)
          this.backButton.activate();
      }
      else
        this.backButton.isSelectedByNavigation = false;
    }
    else
    {
      this.mainMenuGroup.resetCheckedButtons();
      this.backButton.isSelectedByNavigation = false;
      if (this.backButton.isSelected)
        this.selectedGroupIndex = 0;
      else
        this.selectedGroupIndex = 1;
    }
    this.disableKeyboardNavigationForOneFrame = false;
  }

  public override void update()
  {
    base.update();
    this.updateKeyboardNavigation();
    // After openCredits the back button is removed until the credits reach their end, then
    // restored before Close runs.
    if (this.disableExitUntilFullyShown)
    {
      this.backButton.active = this.backButton.exists = false;
      if (this.creditsGroup.reachedEnd)
      {
        this.backButton.active = this.backButton.exists = true;
        this.disableExitUntilFullyShown = false;
        this.Close();
        this.Close();
      }
    }
    // Cleared only after base.update has run, so input handled this frame still sees justOpened.
    this.justOpened = false;
  }

  public void Construct(bool isInGame)
  {
    this.Construct(0);
    SettingsGroup.instance = this;
    this.isInGame = isInGame;
    this.setupMenu();
  }

  /// <summary>
  /// Builds the backdrop layers, panel and back button, and publishes the MENU_ layout values
  /// before any sub-menu is constructed. Every sub-menu is created before hideAllSubGroups runs,
  /// since it touches each of them.
  /// </summary>
  protected virtual void setupMenu()
  {
    // firstRowY is the shared width or offset passed to every sub-menu. Credits alone gets -50.
    int firstRowY = 170;
    this.blackBKG = FlxNew.Create<FlxSprite>(false);
    this.blackBKG.Construct(0.0f, 0.0f, (Sprite) null, false);
    this.blackBKG.loadGraphic(Data.instance.SpriteDotBlack, false, false, 0, 0);
    this.blackBKG.scaleX = 2000f;
    this.blackBKG.scaleY = 2000f;
    this.blackBKG._x = FlxG.center;
    this.blackBKG._y = FlxG.center;
    this.add((FlxBasic) this.blackBKG);
    this.blackBKG.scrollFactorX = this.blackBKG.scrollFactorY = 0.0f;
    this.blackBKG.alpha = 0.74f;
    this.bkg = FlxNew.Create<FlxSprite>(false).Construct(0.0f, 0.0f, (Sprite) null, false);
    this.bkg.loadGraphic(Data.instance.SpriteBackgroundSettings, false, false, 0, 0);
    this.add((FlxBasic) this.bkg);
    this.bkg.scrollFactorX = this.bkg.scrollFactorY = 0.0f;
    this.bkg._x = FlxG.center;
    this.bkg._y = FlxG.center;
    this.blackOverlay = FlxNew.Create<FlxSprite>(false);
    this.blackOverlay.Construct(0.0f, 0.0f, (Sprite) null, false);
    this.blackOverlay.loadGraphic(Data.instance.SpriteDotBlack, false, false, 0, 0);
    this.add((FlxBasic) this.blackOverlay);
    // Stretched to the game height on both axes, half transparent and hidden at start; Back hides
    // it again.
    this.blackOverlay.scaleX = this.blackOverlay.scaleY = FlxG.height;
    this.blackOverlay.scrollFactorX = this.blackOverlay.scrollFactorY = 0.0f;
    this.blackOverlay._x = FlxG.center;
    this.blackOverlay._y = FlxG.center;
    this.blackOverlay.exists = false;
    this.blackOverlay.alpha = 0.5f;
    this.backButton = FlxNew.Create<Flixel.Button>(false);
    this.backButton.Construct(0.0f, 0.0f, Data.instance.SpriteCloseWindowButton, new Action(this.Back), string.Empty, false);
    this.add((FlxBasic) this.backButton);
    this.backButton.scrollFactorX = this.backButton.scrollFactorY = 0.0f;
    this.backButton.x = this.bkg.x + 20f;
    this.backButton.y = this.bkg.y + 20f;
    SettingsGroup.MENU_X = this.bkg.x;
    SettingsGroup.MENU_Y = this.bkg.y;
    SettingsGroup.MENU_WIDTH = this.bkg.width * this.bkg.scaleX;
    SettingsGroup.MENU_TEXT_X = SettingsGroup.MENU_X + 110f;
    SettingsGroup.MENU_TEXT_Y = SettingsGroup.MENU_Y + 32f;
    SettingsGroup.MENU_TEXT_WIDTH = SettingsGroup.MENU_WIDTH - 110f;
    this.creditsGroup = FlxNew.Create<CreditsGroup>(false);
    this.creditsGroup.Construct(-50, this.isInGame);
    this.graphicsGroup = FlxNew.Create<MenuGraphicsGroup>(false);
    this.graphicsGroup.Construct(firstRowY, this.isInGame);
    this.musicGroup = FlxNew.Create<MenuMusicsGroup>(false);
    this.musicGroup.Construct(firstRowY, this.isInGame);
    this.controlsGroup = FlxNew.Create<MenuControlsGroup>(false);
    this.controlsGroup.Construct(firstRowY, this.isInGame);
    this.gameplayGroup = FlxNew.Create<MenuGameplayGroup>(false);
    this.gameplayGroup.Construct(firstRowY, this.isInGame);
    this.sytenixMenuGroup = FlxNew.Create<MenuSytenixGroup>(false);
    this.sytenixMenuGroup.Construct(firstRowY, this.isInGame);
    this.statsMenuGroup = FlxNew.Create<MenuStatsGroup>(false);
    this.statsMenuGroup.Construct(firstRowY, this.isInGame);
    this.mainMenuGroup = FlxNew.Create<MainMenuGroup>(false);
    // The main menu receives Close and one show method per sub-menu as its item actions.
    this.mainMenuGroup.Construct(firstRowY, this.isInGame, new Action(this.Close), new Action(this.showGameplayGroup), new Action(this.showControlsGroup), new Action(this.showGraphicsGroup), new Action(this.showMusicGroup), new Action(this.showCreditsGroup), new Action(this.showSytenixGroup), new Action(this.showStatsGroup));
    this.add((FlxBasic) this.mainMenuGroup);
    this.add((FlxBasic) this.graphicsGroup);
    this.add((FlxBasic) this.musicGroup);
    this.add((FlxBasic) this.controlsGroup);
    this.add((FlxBasic) this.creditsGroup);
    this.add((FlxBasic) this.sytenixMenuGroup);
    this.add((FlxBasic) this.statsMenuGroup);
    this.hideAllSubGroups();
  }

  /// <summary>
  /// Opening always starts on the main menu with focus on its first element.
  /// </summary>
  public void Open(bool setJustOpened = true)
  {
    this.currentOpenedGroup = (MenuGroup) this.mainMenuGroup;
    this.justOpened = setJustOpened;
    this.exists = true;
    FlxG.state.addToActiveExclusivityList((FlxBasic) this);
    FlxG.state.addToTopDrawingList((FlxBasic) this);
    this.selectedGroupIndex = 1;
    this.mainMenuGroup.selectedElementIndex = 0;
  }

  /// <summary>
  /// Credits are shown with exit disabled until update sees them reach the end.
  /// </summary>
  public void openCredits()
  {
    this.showCreditsGroup();
    this.disableExitUntilFullyShown = true;
  }

  /// <summary>
  /// Ignored in the same update that opened the group; otherwise it resets to the main menu,
  /// unregisters and hides the group, and clears highlights.
  /// </summary>
  public void Close()
  {
    if (this.justOpened)
      return;
    this.currentOpenedGroup = (MenuGroup) this.mainMenuGroup;
    FlxG.state.removeFromActiveExclusivityList((FlxBasic) this);
    FlxG.state.removeFromTopDrawingList((FlxBasic) this);
    this.exists = false;
    // Resets the panel through the static instance, the most recently constructed SettingsGroup.
    SettingsGroup.instance.bkg.scaleX = SettingsGroup.instance.bkg.scaleY = 1f;
    this.backButton.isSelectedByNavigation = false;
    this.mainMenuGroup.resetCheckedButtons();
  }

  /// <summary>
  /// From a sub-menu it returns to the main menu and sets justOpened, so the same input cannot
  /// trigger a main-menu item. From the main menu it closes. With isCreditsOnly, Close runs first
  /// and the main-menu check still follows.
  /// </summary>
  public void Back()
  {
    this.bkg.scaleX = this.bkg.scaleY = 1f;
    this.blackOverlay.exists = false;
    if (this.isCreditsOnly)
    {
      this.hideAllSubGroups();
      this.Close();
    }
    if (this.mainMenuGroup.exists)
    {
      this.Close();
    }
    else
    {
      this.hideAllSubGroups();
      this.mainMenuGroup.exists = true;
      this.justOpened = true;
      this.currentOpenedGroup = (MenuGroup) this.mainMenuGroup;
    }
  }

  /// <summary>
  /// Hides every sub-menu except the main menu and calls onExitedGroup on each except credits, then
  /// gives focus back to the menu side.
  /// </summary>
  protected virtual void hideAllSubGroups()
  {
    this.statsMenuGroup.exists = this.sytenixMenuGroup.exists = this.gameplayGroup.exists = this.creditsGroup.exists = this.graphicsGroup.exists = this.musicGroup.exists = this.controlsGroup.exists = false;
    this.gameplayGroup.onExitedGroup();
    this.graphicsGroup.onExitedGroup();
    this.musicGroup.onExitedGroup();
    this.controlsGroup.onExitedGroup();
    this.sytenixMenuGroup.onExitedGroup();
    this.statsMenuGroup.onExitedGroup();
    this.selectedGroupIndex = 1;
  }

  /// <summary>
  /// Each show method ignores calls while justOpened is set. It then hides the main menu and every
  /// sub-menu, shows and opens its own, and makes it currentOpenedGroup.
  /// </summary>
  public void showCreditsGroup()
  {
    if (this.justOpened)
      return;
    this.hideAllSubGroups();
    this.mainMenuGroup.exists = false;
    this.creditsGroup.exists = true;
    this.creditsGroup.Open();
    this.currentOpenedGroup = (MenuGroup) this.creditsGroup;
  }

  public void showMusicGroup()
  {
    if (this.justOpened)
      return;
    this.mainMenuGroup.exists = false;
    this.hideAllSubGroups();
    this.musicGroup.exists = true;
    this.musicGroup.Open();
    this.currentOpenedGroup = (MenuGroup) this.musicGroup;
  }

  public void showSytenixGroup()
  {
    if (this.justOpened)
      return;
    this.mainMenuGroup.exists = false;
    this.hideAllSubGroups();
    this.sytenixMenuGroup.exists = true;
    this.currentOpenedGroup = (MenuGroup) this.sytenixMenuGroup;
    this.sytenixMenuGroup.Open();
  }

  public void showStatsGroup()
  {
    if (this.justOpened)
      return;
    this.mainMenuGroup.exists = false;
    this.hideAllSubGroups();
    this.statsMenuGroup.exists = true;
    this.currentOpenedGroup = (MenuGroup) this.statsMenuGroup;
    this.statsMenuGroup.Open();
  }

  public void showGameplayGroup()
  {
    if (this.justOpened)
      return;
    this.mainMenuGroup.exists = false;
    this.hideAllSubGroups();
    this.gameplayGroup.exists = true;
    this.currentOpenedGroup = (MenuGroup) this.gameplayGroup;
    this.gameplayGroup.Open();
  }

  public void showControlsGroup()
  {
    if (this.justOpened)
      return;
    this.mainMenuGroup.exists = false;
    this.hideAllSubGroups();
    this.controlsGroup.exists = true;
    this.currentOpenedGroup = (MenuGroup) this.controlsGroup;
    this.controlsGroup.Open();
  }

  public void showGraphicsGroup()
  {
    if (this.justOpened)
      return;
    this.mainMenuGroup.exists = false;
    this.hideAllSubGroups();
    this.graphicsGroup.exists = true;
    this.currentOpenedGroup = (MenuGroup) this.graphicsGroup;
    this.graphicsGroup.Open();
  }

  public override void draw()
  {
    // Sets the state's setZ to -20000 before the children draw.
    FlxG.state.setZ = -20000;
    base.draw();
  }
}
