/*
 * Builds a read-only controls page that lists what each action is bound to, first for keyboard and
 * mouse and then for gamepad. Each row pairs a white action name on the left with its binding on
 * the right. A section heading comes before each block of four rows. Every text is moved left by
 * the shared offset so the headings and the left column line up.
 */
using UnityEngine;
using UnityEngine.UI;
using Flixel;

public class MenuControlsGroup : MenuGroup
{
    /// <summary>
    /// Horizontal offset applied to the headings and to both row columns. With -50, the left column
    /// sits at MENU_TEXT_X - 50 and the binding column at absolute x 200.
    /// </summary>
    private int add = -50;
    
    public void Construct(int currentPosition, bool isInGame)
    {
        base.Construct(currentPosition, isInGame);

        addMenuTitle(TXT.Get(TXT.SETTINGS_STATS_MENU_NAME_CONTROLS));

        addFamilyButtonsTitle(TXT.Get(TXT.SETTINGS_CONTROLS_KEYBOARD_MOUSE));
        addTitleAndDescriptionInSameRow(TXT.Get(TXT.SETTINGS_CONTROLS_SHOOT), TXT.Get(TXT.SETTINGS_CONTROLS_LMB));
        addTitleAndDescriptionInSameRow(TXT.Get(TXT.SETTINGS_CONTROLS_MOVEMENT), TXT.Get(TXT.SETTINGS_CONTROLS_WASD));
        addTitleAndDescriptionInSameRow(TXT.Get(TXT.SETTINGS_CONTROLS_SPECIAL), TXT.Get(TXT.SETTINGS_CONTROLS_RMB));
        addTitleAndDescriptionInSameRow(TXT.Get(TXT.SETTINGS_CONTROLS_AIM), TXT.Get(TXT.SETTINGS_CONTROLS_MOUSE));

        currentPosition += 60;
        addFamilyButtonsTitle(TXT.Get(TXT.SETTINGS_CONTROLS_GAMEPAD));
        addTitleAndDescriptionInSameRow(TXT.Get(TXT.SETTINGS_CONTROLS_SHOOT), TXT.Get(TXT.SETTINGS_CONTROLS_GAMEPAD_LEFT_SHOULDER));
        addTitleAndDescriptionInSameRow(TXT.Get(TXT.SETTINGS_CONTROLS_MOVEMENT), TXT.Get(TXT.SETTINGS_CONTROLS_GAMEPAD_LEFT_STICK) + " / " + TXT.Get(TXT.SETTINGS_CONTROLS_GAMEPAD_D_PAD));
        addTitleAndDescriptionInSameRow(TXT.Get(TXT.SETTINGS_CONTROLS_SPECIAL), TXT.Get(TXT.SETTINGS_CONTROLS_GAMEPAD_RIGHT_SHOULDER));
        addTitleAndDescriptionInSameRow(TXT.Get(TXT.SETTINGS_CONTROLS_AIM), TXT.Get(TXT.SETTINGS_CONTROLS_GAMEPAD_RIGHT_STICK));
    }

    /// <summary>
    /// addTitle advances the cursor dl by 28, so subtracting 28 right after the first text puts the
    /// second text at the same y. After the second addTitle, each row has used exactly 28 px of
    /// height.
    /// </summary>
    public void addTitleAndDescriptionInSameRow(string t1, string t2)
    {
        GameText tt1;
        tt1 = addTitle(t1);
        tt1.x += add;
        dl  -= 28;

        GameText tt2;
        tt2         = addTitle(t2);
        // The binding column uses an absolute x rather than MENU_TEXT_X, so it keeps the same
        // screen position whatever the menu text x is.
        tt2.x = 250 + add;

        tt1.adjustSizeToFrame = true;
        tt2.adjustSizeToFrame = true;
    }

    /// <summary>
    /// Sets the heading's x to MENU_TEXT_X + add after the base has positioned it, so headings line
    /// up with the left column of the rows beneath them.
    /// </summary>
    protected override GameText addFamilyButtonsTitle(string text, int off = 0, float offX = 0)
    {
        var t = base.addFamilyButtonsTitle(text, off);
        t.x += add;
        t.adjustSizeToFrame = true;
        return t;
    }
}
