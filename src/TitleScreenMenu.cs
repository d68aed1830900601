/*
 * Settings-style menu for the title screen. setupMenu centres the settings background, places a
 * hidden close button 20 pixels inside its corner, and derives the menu layout values from the
 * background's bounds. It then hides sub-groups through titleMenuGroup, which must already be
 * assigned because hideAllSubGroups calls it directly.
 */
using UnityEngine;
using Flixel;
using Rewired;

public class TitleScreenMenu : SettingsGroup
{
    public TitleMenuGroup titleMenuGroup;

    public TitleScreenMenu() : base()
    {
    }

    public void Construct()
    {
        this.Construct(0);
    }

    protected override void setupMenu()
    {
        bkg = FlxNew.Create<FlxSprite>().Construct(0, 0);
        bkg.loadGraphic(Data.instance.SpriteBackgroundSettings);
        this.bkg.scrollFactorX = this.bkg.scrollFactorY = 0;
        this.bkg._x = FlxG.center;
        this.bkg._y = FlxG.center;

        //Back button
        backButton = FlxNew.Create<Flixel.Button>();
        backButton.Construct(0, 0, Data.instance.SpriteCloseWindowButton, Back, string.Empty, false);
        backButton.scrollFactorX = backButton.scrollFactorY = 0;
        backButton.x = bkg.x + 20;
        backButton.y = bkg.y + 20;
        // The close button is created and positioned but starts out not existing.
        backButton.exists = false;

        MENU_X = bkg.x;
        MENU_Y = bkg.y;
        // The width uses the background's scale. The text area starts 110 pixels in and 32 down,
        // so a 600-wide background leaves a 490-wide text column.
        MENU_WIDTH = bkg.width * bkg.scaleX;
        MENU_TEXT_X = MENU_X + 110;
        MENU_TEXT_Y = MENU_Y + 32;
        MENU_TEXT_WIDTH = MENU_WIDTH - 110;

        hideAllSubGroups();
    }

    protected override void hideAllSubGroups()
    {
        titleMenuGroup.onExitedGroup();

        selectedGroupIndex = 1;
    }
}
