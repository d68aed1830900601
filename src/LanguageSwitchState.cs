/*
 * Builds a horizontal row of language icon buttons, a caption naming the highlighted language, and
 * an arrow sprite above the highlighted button. Hovering, by mouse or keyboard, runs that button's
 * overlap callback, which rewrites the caption and moves the arrow. Activating a button sets the
 * language through TXT and switches to TitleState. Each frame, update calls navigateWithKeyboard,
 * which keeps selectedIndex in step with either the mouse or the left/right keys. The saved
 * language index chooses the first highlight, so it must match the order in which buttons are
 * added.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Flixel;

public class LanguageSwitchState : FlxState
{
    List<Flixel.Button> buttons;
    GameText languageName;
    /// <summary>
    /// X position for the next added button; addButton advances it by the button width plus a
    /// 12-pixel gap.
    /// </summary>
    float startX = -190.0f;

    PlayerCursor playerCursor;
    FlxSprite arrowPointingAtSelectedRow;

    /// <summary>
    /// Index into both buttons and navigationElements, which addButton fills in the same order, so
    /// one index serves both.
    /// </summary>
    int selectedIndex;
    Flixel.Button selectedElement;

    /// <summary>
    /// Holds the previous frame's element so the overlap callback runs only when the selection
    /// changes.
    /// </summary>
    Flixel.Button lastSelectedElement;
    List<Flixel.Button> navigationElements = new List<Flixel.Button>();

    public LanguageSwitchState()
    {
    }

    public override void create()
    {
        base.create();
        buttons = new List<Flixel.Button>();

        haveTransition = true;

        SoundManager.PlayConnection("title");

        // This call order fixes the indexes 0 to 6 as English, Spanish, German, Russian, French,
        // Chinese, Japanese; the overlap handlers hardcode these positions, so Spanish is 1 and
        // German is 2.
        addButton(Data.instance.SpriteLanguageIconEnglish, onEnglishSelected, onEnglishOverlapped);
        addButton(Data.instance.SpriteLanguageIconSpanish, onSpanishSelected, onSpanishOverlapped);
        addButton(Data.instance.SpriteLanguageIconGerman, onGermanSelected, onGermanOverlapped);
        addButton(Data.instance.SpriteLanguageIconRussian, onRussianSelected, onRussianOverlapped);
        addButton(Data.instance.SpriteLanguageIconFrench, onFrenchSelected, onFrenchOverlapped);
        addButton(Data.instance.SpriteLanguageIconChinese, onChineseSelected, onChineseOverlapped);
        addButton(Data.instance.SpriteLanguageIconJapanese, onJapaneeSelected, onJapaneseOverlapped);

        languageName = FlxNew.CreateText<GameText>(false);
        languageName.Construct(0, FlxG.center + 70, FlxG.height);
        languageName.color = 0xFFFFFF;
        languageName.alignment = "center";
        add(languageName);

        arrowPointingAtSelectedRow = FlxNew.Create<FlxSprite>(false);
        arrowPointingAtSelectedRow.Construct(0, 0, null, false);
        arrowPointingAtSelectedRow.loadGraphic(Data.instance.SpriteTextSelect);

        add(arrowPointingAtSelectedRow);

        arrowPointingAtSelectedRow.shakesOpposite = false;
        // A scroll factor of 0 pins the arrow to the screen rather than the camera.
        arrowPointingAtSelectedRow.scrollFactorY = arrowPointingAtSelectedRow.scrollFactorX = 0;
        arrowPointingAtSelectedRow.angle = 90;
        arrowPointingAtSelectedRow.y = FlxG.center - 60;
        arrowPointingAtSelectedRow.scaleY = arrowPointingAtSelectedRow.scaleX = 1.5f;

        // The saved value is used directly as a button index, so it must lie between 0 and 6 in
        // button order.
        selectedIndex = saveData.read<int>(SaveData.LANGUAGE);
        arrowPointingAtSelectedRow._x = buttons[selectedIndex]._x;

        // Runs the overlap callback once so the caption and arrow are correct before any input
        // arrives.
        buttons[selectedIndex]._onOverlap();

        showCursor = true;
        playerCursor = FlxNew.Create<PlayerCursor>(false);
        playerCursor.Construct(false);
        add(playerCursor);
        playerCursor.isTitleScreenOrLanguageScreen = true;
        playerCursor.isMap = false;
    }

    /// <summary>
    /// Each select handler passes its Const language index to TXT and then leaves through
    /// onLanguageSelected.
    /// </summary>
    private void onEnglishSelected()
    {
        TXT.setLanguageByIndex(Const.LANGUAGE_ENGLISH);
        onLanguageSelected();
    }

    private void onGermanSelected()
    {
        TXT.setLanguageByIndex(Const.LANGUAGE_GERMAN);
        onLanguageSelected();
    }

    private void onSpanishSelected()
    {
        TXT.setLanguageByIndex(Const.LANGUAGE_SPANISH);
        onLanguageSelected();
    }

    private void onRussianSelected()
    {
        TXT.setLanguageByIndex(Const.LANGUAGE_RUSSIAN);
        onLanguageSelected();
    }

    private void onFrenchSelected()
    {
        TXT.setLanguageByIndex(Const.LANGUAGE_FRENCH);
        onLanguageSelected();
    }

    private void onChineseSelected()
    {
        TXT.setLanguageByIndex(Const.LANGUAGE_CHINESE);
        onLanguageSelected();
    }

    private void onJapaneeSelected()
    {
        TXT.setLanguageByIndex(Const.LANGUAGE_JAPANESE);
        onLanguageSelected();
    }

    /// <summary>
    /// Each overlap handler places the arrow over its own button by a fixed index into buttons.
    /// </summary>
    private void onEnglishOverlapped()
    {
        languageName.text = TXT.Get(TXT.LANGUAGE_BUTTON_ENGLISH);
        arrowPointingAtSelectedRow._x = buttons[0]._x;
    }

    private void onGermanOverlapped()
    {
        languageName.text = TXT.Get(TXT.LANGUAGE_BUTTON_GERMAN);
        arrowPointingAtSelectedRow._x = buttons[2]._x;
    }

    private void onSpanishOverlapped()
    {
        languageName.text = TXT.Get(TXT.LANGUAGE_BUTTON_SPANISH);
        arrowPointingAtSelectedRow._x = buttons[1]._x;
    }

    private void onRussianOverlapped()
    {
        languageName.text = TXT.Get(TXT.LANGUAGE_BUTTON_RUSSIAN);
        arrowPointingAtSelectedRow._x = buttons[3]._x;
    }

    private void onFrenchOverlapped()
    {
        languageName.text = TXT.Get(TXT.LANGUAGE_BUTTON_FRENCH);
        arrowPointingAtSelectedRow._x = buttons[4]._x;
    }

    private void onChineseOverlapped()
    {
        languageName.text = TXT.Get(TXT.LANGUAGE_BUTTON_CHINESE);
        arrowPointingAtSelectedRow._x = buttons[5]._x;
    }

    private void onJapaneseOverlapped()
    {
        languageName.text = TXT.Get(TXT.LANGUAGE_BUTTON_JAPANESE);
        arrowPointingAtSelectedRow._x = buttons[6]._x;
    }

    private void onLanguageSelected()
    {
        FlxG.switchState("TitleState", false, null);
    }

    private void addButton(Sprite image, Action onClicked, Action onOverlap)
    {
        Flixel.Button b = FlxNew.Create<Flixel.Button>(false);
        // Built at the origin, then placed: centred vertically and at startX horizontally.
        b.Construct(0, 0, image, onClicked, string.Empty, false);
        add(b);
        b._y = FlxG.center;
        b.x = startX;

        // With startX at -190 and a button 60 wide, the next button starts at -190 + 60 + 12 =
        // -118.
        startX = startX + b.width + 12;
        // Stored on the button so both mouse hover and navigateWithKeyboard can trigger it.
        b._onOverlap = onOverlap;
        buttons.Add(b);

        navigationElements.Add(b);
    }

    private void navigateWithKeyboard()
    {
        if (Controls.MENU_MOVE_RIGHT)
        {
            // Moving right past the last element wraps around, so from 6 the index goes to 0.
            selectedIndex += 1;
            if (selectedIndex > navigationElements.Count - 1)
            {
                selectedIndex = 0;
            }

            SFX.ButtonHovers();
        }

        if (Controls.MENU_MOVE_LEFT)
        {
            // Moving left from 0 wraps around to the last element, 6.
            selectedIndex -= 1;
            if (selectedIndex < 0)
            {
                selectedIndex = navigationElements.Count - 1;
            }

            SFX.ButtonHovers();
        }

        // While the mouse cursor is visible, the hovered button overrides the key index; if
        // several report isSelected, the highest index wins.
        if (PlayerCursor.instance.shown == true)
        {
            //set the index of the navigation element based off of mouse location
            for (int i = 0; i < navigationElements.Count; i++)
            {
                if (navigationElements[i].isSelected == true)
                {
                    selectedIndex = i;
                }
            }


            //turn off the navigation elements
            for (int i = 0; i < navigationElements.Count; i++)
            {
                // Clears keyboard highlights so that only the mouse hover is shown.
                navigationElements[i].isSelectedByNavigation = false;
            }
        }

        // The wrap-around checks above keep selectedIndex within range here.
        selectedElement = navigationElements[selectedIndex];

        //if cursor is disabled, then show highlight focus as selected
        if (PlayerCursor.instance.shown == false)
        {
            //turn off the navigation elements
            for (int i = 0; i < navigationElements.Count; i++)
            {
                navigationElements[i].isSelectedByNavigation = false;
            }

            // Without a cursor, exactly one element carries the keyboard highlight.
            selectedElement.isSelectedByNavigation = true;
        }

        if (Controls.MENU_ENTER)
        {
            selectedElement.activate();
        }

        // On the first frame lastSelectedElement is null, so the callback fires once, and after
        // that only when the selection changes.
        if ((UnityEngine.Object)lastSelectedElement != (UnityEngine.Object)selectedElement)
        {
            if (selectedElement._onOverlap != null)
            {
                selectedElement._onOverlap();
            }
        }

        lastSelectedElement = selectedElement;
    }

    /// <summary>
    /// Logs the outcome of an authentication request, then goes to TitleState whether or not the
    /// request failed.
    /// </summary>
    public void AuthenticateUserCallback(NorsaRio.AuthResponse response)
    {
        if (response.failed)
        {
            log("Request failed - " + response.error);
        }
        else
        {
            log("Connected Successfuly!");
        }

        FlxG.switchState("TitleState", true, null);
    }

    public override void update()
    {
        base.update();
        // Runs navigation once per frame, after the base state update.
        navigateWithKeyboard();
    }
}
