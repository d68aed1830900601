/*
 * Base class for settings pages. It stacks texts, buttons, radio rows and sliders top to bottom
 * using a running y cursor, dl, which each add helper reads and then advances. Focusable entries
 * also go into navigationElements, whose creation order is the up/down order. update walks that
 * list with menu input while SettingsGroup.selectedGroupIndex is 1, and moving past either end
 * hands focus back to index 0. When the cursor is shown, hover decides the selection every frame
 * instead. Each radio row is tracked in buttonsGroups so that a click can check one button and
 * save its index.
 */
using System;
using System.Collections.Generic;
using Rewired;
using UnityEngine;
using Flixel;

public class MenuGroup : FlxGroup
{
    /// <summary>
    /// Marker drawn beside the focused row. It is hidden whenever nothing is focused inside the
    /// page.
    /// </summary>
    public FlxSprite arrowPointingAtSelectedRow;

    /// <summary>
    /// Index into navigationElements. update keeps it between 0 and Count - 1 and reads
    /// selectedElement from it each frame.
    /// </summary>
    public int                     selectedElementIndex;
    public FlxBasic                selectedElement;
    /// <summary>
    /// The element focused on the previous frame. update uses it to clear the old highlight when
    /// focus moves, and to spot the first frame on a radio row. It is reset to null when focus
    /// leaves the page.
    /// </summary>
    public FlxBasic                lastSelectedElement;
    /// <summary>
    /// Holds single Buttons, one ButtonGroup for each radio row (not its individual buttons), and
    /// sliders.
    /// </summary>
    public List<FlxBasic> navigationElements = new List<FlxBasic>();
    /// <summary>
    /// Every child created by the add helpers, including plain texts that can't be focused.
    /// </summary>
    protected List<FlxBasic>       elements;
    /// <summary>
    /// Vertical cursor in pixels. It starts at currentPosition, and each helper places its element
    /// at this value and then moves it down.
    /// </summary>
    protected int                  dl;
    /// <summary>
    /// Set by Open and cleared by the next update, so the frame on which the page opens does no
    /// input handling.
    /// </summary>
    public    bool                 justOpened;

    /// <summary>
    /// One inner list per addButtons call. buttonsGroups[i][j] and actionsGroups[i][j] describe the
    /// same button.
    /// </summary>
    private List<List<System.Action>>         actionsGroups  = new List<List<System.Action>>();
    private List<List<Flixel.Button>> buttonsGroups = new List<List<Flixel.Button>>();

    /// <summary>
    /// Width given to title texts and to single buttons' text.
    /// </summary>
    public float maxWidth = 380;

/// <summary>
/// The arrow is created here with scroll factor 0, so it is positioned in screen space like every
/// other element on the page.
/// </summary>
public void Construct(int currentPosition, bool isInGame)
{
    base.Construct(0);

    dl = currentPosition;

    elements = new List<FlxBasic>();

    // Add arrow

    arrowPointingAtSelectedRow = FlxNew.Create<FlxSprite>(false);
    arrowPointingAtSelectedRow.Construct(0,0,null,false);
    arrowPointingAtSelectedRow.loadGraphic(Data.instance.SpriteTextSelect, false, false, 0, 0);
    add(arrowPointingAtSelectedRow);
    arrowPointingAtSelectedRow.shakesOpposite = false;

    arrowPointingAtSelectedRow.scrollFactorX
    =
    arrowPointingAtSelectedRow.scrollFactorY
    =
    0;
}

/// <summary>
/// Ignored while this page or SettingsGroup is already in its opening frame. Otherwise the arrow is
/// hidden until update positions it.
/// </summary>
public virtual void Open()
{
    if (justOpened || SettingsGroup.instance.justOpened)
        return;

    justOpened = true;

    arrowPointingAtSelectedRow.exists = false;
}

/// <summary>
/// Clears the navigation highlight on every Button, including each button inside a radio row.
/// Sliders carry no such flag, so they are left alone.
/// </summary>
public void resetCheckedButtons()
{
    foreach (var e in navigationElements)
    {
        if (e is Flixel.Button)
        {
            (e as Flixel.Button).isSelectedByNavigation = false;
        }
        else if (e is ButtonGroup)
        {
            foreach (var b in (e as ButtonGroup).buttons)
            {
                b.isSelectedByNavigation = false;
            }
        }
        else if (e is UISlideBar)
        {
        }
    }
}

/// <summary>
/// Takes the hovered element as the selection. If several match, the last one in list order wins.
/// If nothing is hovered, the previous selection is kept.
/// </summary>
public void setNavigationIndexByMouse()
{
    for (int i = 0; i < navigationElements.Count; i++)
    {
        FlxBasic element = navigationElements[i];
        if (element is Flixel.Button)
        {
            if ((element as Flixel.Button).isSelected)
            {
                (element as Flixel.Button).isSelectedByNavigation = true;
                selectedElementIndex                              = i;
                selectedElement                                   = element;
            }
        }
        else if (element is ButtonGroup)
        {
            bool found = false;
            // Every hovered button in the row gets the highlight, and the row itself becomes the
            // selected element.
            foreach (var b in (element as ButtonGroup).buttons)
            {
                if (b.isSelected)
                {
                    b.isSelectedByNavigation = true;
                    found                    = true;
                }
            }
            if (found)
            {
                selectedElementIndex = i;
                selectedElement      = element;
            }
        }
        else if (element is UISlideBar)
        {
            UISlideBar bar = element as UISlideBar;
            if (bar.isOverlapped)
            {
                selectedElementIndex = i;
                selectedElement      = element;
            }
        }
    }
}

public override void update()
{
    base.update();

    // Returns before any input is read, so the press that opened the page does not also move focus
    // inside it.
    if (justOpened)
    {
        justOpened = false;
        return;
    }

    // Mouse support
    if (PlayerCursor.instance.shown)
    {
        // Highlights are rebuilt from hover every frame, so keyboard highlights do not persist
        // while the cursor is visible.
        resetCheckedButtons();
        setNavigationIndexByMouse();
    }

    // Index 0 means focus is on SettingsGroup's own list rather than inside this page.
    if (selectedElement == null || navigationElements.Count == 0 || SettingsGroup.instance.selectedGroupIndex == 0)
        arrowPointingAtSelectedRow.exists = false;
    else
    {
        arrowPointingAtSelectedRow.exists = true;
        if (selectedElement is Flixel.Button)
        {
            // The arrow sits 6 px left of the element and 4 px below its top. For example, a
            // button at x 100 with a 16 px wide arrow puts the arrow at x 78.
            arrowPointingAtSelectedRow.x  = ((selectedElement as Flixel.Button).x - arrowPointingAtSelectedRow.width - 6);
            arrowPointingAtSelectedRow._y = ((selectedElement as Flixel.Button)._y + 4);
        }
        else if (selectedElement is ButtonGroup)
        {
            // For a radio row, the arrow points at the first button, so it marks the whole row.
            Flixel.Button b = (selectedElement as ButtonGroup).buttons[0];
            arrowPointingAtSelectedRow.x  = (b.x - arrowPointingAtSelectedRow.width - 6);
            arrowPointingAtSelectedRow._y = ((b._y + 4));
        }
        else if (selectedElement is UISlideBar)
        {
            FlxSprite s                   = (selectedElement as UISlideBar).background;
            arrowPointingAtSelectedRow.x  = (s.x - arrowPointingAtSelectedRow.width - 6);
            arrowPointingAtSelectedRow._y = ((s._y + 4));
        }
    }

    if (SettingsGroup.instance.selectedGroupIndex == 1)
    {
        // There's no elements (empty group)
        if (navigationElements.Count == 0)
        {
            // An empty page hands focus straight back, and sets SettingsGroup's one-frame flag as
            // every handoff path here does.
            SettingsGroup.instance.selectedGroupIndex = 0;
            resetCheckedButtons();
            SettingsGroup.instance.disableKeyboardNavigationForOneFrame = true;
            return;
        }

        // Navigation :D
        if (Controls.MENU_MOVE_DOWN)
        {
            SFX.ButtonHovers();
            selectedElementIndex++;
            // Moving down past the last entry returns focus to index 0 and sets the index back to
            // the last entry. For example, with 3 entries, index 2 plus down becomes 3, triggers
            // the handoff, and is stored as 2.
            if (selectedElementIndex > navigationElements.Count - 1)
            {
                SettingsGroup.instance.selectedGroupIndex = 0;
                lastSelectedElement                       = null;
                resetCheckedButtons();
                selectedElementIndex = navigationElements.Count - 1;
                SettingsGroup.instance.disableKeyboardNavigationForOneFrame = true;
                return;
            }

            if (selectedElementIndex > navigationElements.Count - 1) selectedElementIndex = navigationElements.Count - 1;
        }

        if (Controls.MENU_MOVE_UP)
        {
            SFX.ButtonHovers();
            selectedElementIndex--;
            // Moving up past the first entry hands focus back in the same way and leaves the index
            // at 0.
            if (selectedElementIndex < 0)
            {
                SettingsGroup.instance.selectedGroupIndex = 0;
                resetCheckedButtons();
                lastSelectedElement  = null;
                selectedElementIndex = 0;
                SettingsGroup.instance.disableKeyboardNavigationForOneFrame = true;
                return;
            }

            if (selectedElementIndex < 0) selectedElementIndex = 0;
        }

        selectedElement = navigationElements[selectedElementIndex];

        if (selectedElement is Flixel.Button)
        {
            Flixel.Button b = selectedElement as Flixel.Button;

            b.isSelectedByNavigation = true;
            if (Controls.MENU_ENTER) b.activate();

        }
        else if (selectedElement is ButtonGroup)
        {
            ButtonGroup group = selectedElement as ButtonGroup;
            // On the first frame a radio row is focused, its checked button is highlighted so that
            // left and right start from the saved choice.
            if (lastSelectedElement != selectedElement)
            {
                foreach (var b in group.buttons)
                {
                    if (b.isChecked)
                    {
                        b.isSelectedByNavigation = true;
                    }
                }
            }

            if (Controls.MENU_MOVE_LEFT)
            {
                SFX.ButtonHovers();
                int i = group.selectedIndex;
                i--;
                // Left wraps from the first button to the last.
                if (i < 0)
                {
                    i = group.buttons.Count - 1;
                }

                group.selectedIndex = i;
            }

            if (Controls.MENU_MOVE_RIGHT)
            {
                SFX.ButtonHovers();
                int i = group.selectedIndex;
                i++;
                // Right wraps from the last button to the first.
                if (i > group.buttons.Count - 1)
                {
                    i = 0;
                }

                group.selectedIndex = i;
            }

            if (Controls.MENU_ENTER)
            {
                // The highlighted button is marked selected and activated, and every other button
                // in the row is unchecked.
                foreach (var b in group.buttons)
                {
                    if (b.isSelectedByNavigation)
                    {
                        b.isSelected = true;
                        b.activate();
                    }
                    else
                    {
                        b.isChecked = false;
                    }
                }
            }
        }
        else if (selectedElement is UISlideBar)
        {
            UISlideBar bar = selectedElement as UISlideBar;
            if (Controls.MENU_MOVE_LEFT)
            {
                SFX.ButtonHovers();
                // Each press moves the slider by a tenth of its range, and updateText refreshes
                // its label.
                bar.m_percentage -= 0.1f;
                bar.updateText();
            }

            if (Controls.MENU_MOVE_RIGHT)
            {
                SFX.ButtonHovers();
                bar.m_percentage += 0.1f;
                bar.updateText();
            }
        }

        // Removes the highlight from the element that just lost focus. For a radio row, this
        // covers every button in it.
        if (lastSelectedElement != selectedElement && lastSelectedElement != null)
        {
            if (lastSelectedElement is Flixel.Button)
            {
                Flixel.Button b = lastSelectedElement as Flixel.Button;
                b.isSelectedByNavigation = false;
            }
            else if (lastSelectedElement is ButtonGroup)
            {
                ButtonGroup bg = lastSelectedElement as ButtonGroup;
                foreach (var b in bg.buttons)
                {
                    if (b.isSelectedByNavigation)
                        b.isSelectedByNavigation = false;
                }
            }
        }
        lastSelectedElement = selectedElement;
    }
}

/// <summary>
/// Hook that update does not call. MenuResetDataGroup overrides it.
/// </summary>
public virtual void onExitedGroup()
{
}

/// <summary>
/// Adds a single left-aligned button at dl, 28 px below the previous line, and registers it for
/// navigation on its own.
/// </summary>
protected Flixel.Button addButton(string label, System.Action action)
{
    Flixel.Button b;

    b = FlxNew.Create<Flixel.Button>(false);
    b.Construct(SettingsGroup.MENU_TEXT_X, dl, label, action, 28, -1, "left");

    add(b);
    dl += 28;

    b.scrollFactorX =
    b.scrollFactorY =
    0;
    elements.Add(b);
    navigationElements.Add(b);
    b.x               = SettingsGroup.MENU_TEXT_X;
    b.text.width      = maxWidth;
    b.SetAutoSizingOfText();

    return b;
}

/// <summary>
/// Builds a radio row. The first pass creates each button with its text width as its width. The
/// second pass lays the buttons out left to right from MENU_TEXT_X + offX, each one the previous
/// text width plus the spacing further along. For example, with MENU_TEXT_X 100, offX -60, widths
/// 80 and 90 and spacing 16, the buttons land at x 40 and 136. The saved index decides which button
/// starts checked, and the row is then wrapped in one ButtonGroup for navigation.
/// </summary>
protected void addButtons(string buttonName, string saveName, List<string> labels, List<System.Action> actions, float offsetBetweenButtons = 16, float offX = 0)
{
    // New inner lists are appended here, and the loop below fills the last one through Count - 1.
    actionsGroups.Add(new List<System.Action>());
    buttonsGroups.Add(new List<Flixel.Button>());

    List<Flixel.Button> stateButtons = new List<Flixel.Button>();
    float    totalTextWidth = 0f;

    for (int i = 0; i < labels.Count; i++)
    {
        string label = labels[i];
        // Create graphic
        System.Action action = actions [ i ];
        Flixel.Button    b;
        b = FlxNew.Create<Flixel.Button>(false);
        b.Construct(0, dl, label, action, 28, -1, "center");
        b.scrollFactorX =
        b.scrollFactorY =
        0;
        b.saveName = saveName;

        add(b);
        stateButtons.Add(b);
        
        buttonsGroups[buttonsGroups.Count-1].Add(b);
        actionsGroups[actionsGroups.Count-1].Add(action);

        b.text.width = b.text.textWidth;
        totalTextWidth += b.text.textWidth + offsetBetweenButtons;
        elements.Add(b);
        
        int selected = saveData.read<int>(saveName);

        // Every button in every row reports clicks to onButtonSelected, which finds the affected
        // row itself.
        b._onClick += onButtonSelected;
    }

    // If the saved index matches no button, none starts checked.
    int checkedIndex = saveData.readButtonsFamilySelectedIndex(saveName);
    float x = SettingsGroup.MENU_TEXT_X;
    for (int i = 0; i < stateButtons.Count; i++)
    {
        Flixel.Button b = stateButtons[i];
        b.x = (x + offX);
        x += b.text.textWidth + offsetBetweenButtons;
        if (i == checkedIndex)
            b.isChecked = true;
    }

    // A radio row uses 46 px of height, against 28 for a text line.
    dl += 46;

    var bs = FlxNew.Create<ButtonGroup>(false);
    bs.Construct(stateButtons);
    navigationElements.Add(bs);
}

/// <summary>
/// Finds the first row that holds a selected button and sets each button's checked state to match
/// its selected state. It saves the position of the checked button under the row's shared saveName,
/// then stops, leaving other rows unchanged.
/// </summary>
private void onButtonSelected()
{
    for (int i = 0; i < buttonsGroups.Count; i++)
    {
        for (int j = 0; j < buttonsGroups[i].Count; j++)
        {
            Flixel.Button b = buttonsGroups[i][j];
            if (b.isSelected)
            {
                // Check all radio buttons.
                int checkedIndex = 0;
                for (int k = 0; k < buttonsGroups[i].Count; k++)
                {
                    Flixel.Button t = buttonsGroups[i][k];

                    if (t.isSelected)
                        t.isChecked = true;
                    else
                        t.isChecked = false;
                    checkedIndex = k;

                    if (t.isChecked)
                    {
                        saveData.saveButtonsFamilySelectedIndex(b.saveName, checkedIndex);
                    }
                }

                return;
            }
        }
    }
}

/// <summary>
/// Adds a title at the top of the menu.
/// </summary>
protected void addMenuTitle(string text, float offX = 0)
{
    // Drawn at the fixed MENU_TEXT_Y rather than at dl, and does not move the cursor, so
    // currentPosition must leave room for it.
    var t = FlxNew.CreateText<GameText>(false);
    t.Construct(  SettingsGroup.MENU_TEXT_X + offX, SettingsGroup.MENU_TEXT_Y, maxWidth, string.Empty, 0x30, "left", 0xE19602, "");
    t.alignment   = "left";
    t.text        = text;
    t.scrollFactorX = t.scrollFactorY = 0f;
    t.color       = 0xFECA19;
    add(t);
    elements.Add(t);
}

/// <summary>
/// Places a heading at dl and advances the cursor by 28 + off. The stats page passes 6, giving 34
/// px per line.
/// </summary>
protected virtual GameText addFamilyButtonsTitle(string text, int off = 0, float offX = 0)
{
    GameText t = FlxNew.CreateText<GameText>(false);
    t.Construct(0, 0, maxWidth, text, 24, "left", 0xE19602);
    add(t);
    t.x           = (SettingsGroup.MENU_TEXT_X + offX);
    t.y           = (dl);
    dl += 28 + off;
    t.color       = 0xFECA19;
    t.alignment   = "left";
    t.scrollFactorX = t.scrollFactorY = 0f;
    elements.Add(t);

    return t;
}

/// <summary>
/// Places a white line of text at dl and advances the cursor by 28 + off.
/// </summary>
protected GameText addTitle(string text, int off = 0)
{
    GameText t = FlxNew.CreateText<GameText>(false);
    t.Construct(0, 0, maxWidth, text, 20, "left", 0xE19602);
    add(t);
    t.x           = SettingsGroup.MENU_TEXT_X;
    t.y           = (dl);
    dl            += 28 + off;
    t.color       = 0xFFFFFF;
    t.alignment   = "left";
    t.scrollFactorX = t.scrollFactorY = 0f;
    elements.Add(t);

    return t;
}

/// <summary>
/// Adds 2 px above the slider and then advances by its rounded height plus 8. The slider's overlap
/// zone is widened by 100 x 20 for hover, and the slider is registered for navigation.
/// </summary>
protected UISlideBar addBar(string saveName, float startValue = 0.5f, System.Action<float> onChanged = null, float offx = 0)
{
    dl += 2;

    UISlideBar bar = FlxNew.Create<UISlideBar>(false);
    bar.Construct(0, 0,
        Data.instance.SpriteHorizontalSliderBKG, Data.instance.SpriteHorizontalSliderBar, Data.instance.SpriteHorizontalSliderHandle,
        startValue,
        true,
        saveName, onChanged);
    add(bar);
    elements.Add(bar);
    bar.x = (SettingsGroup.MENU_TEXT_X + offx);
    bar.y = (dl);
    dl    += UMath.round(bar.height) + 8;
    bar.overlapZoneAddX = 100;
    bar.overlapZoneAddY = 20;

    navigationElements.Add((FlxBasic) bar);

    return bar;
}

/// <summary>
/// Action for buttons whose only effect is the index that addButtons saves.
/// </summary>
protected void actionNothing()
{
}
}
