/*
 * Builds a page with a jukebox radio row of two tracks whose actions do nothing, so choosing one
 * only stores its index. Three headings follow; they are plain text and can't be focused.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MenuSytenixGroup : MenuGroup
{
public void Construct(int currentPosition, bool isInGame)
{
    base.Construct(currentPosition, isInGame);
    
    addMenuTitle(TXT.Get(TXT.SETTINGS_MENU_NAME_GUNGRONDS));

    addFamilyButtonsTitle(TXT.Get(TXT.SETTINGS_JUKEBOX));
    // The TXT.SETTINGS_TRACKS value serves as the save key for the checked track index.
    string save     = TXT.SETTINGS_TRACKS;
    string saveName = TXT.SETTINGS_TRACKS;
    var    labels   = new List<string>()
    {
        TXT.Get(TXT.SETTINGS_TRACK_1),
        TXT.Get(TXT.SETTINGS_TRACK_2),
    };
    var actions = new List<System.Action>()
    {
        actionNothing,
        actionNothing,
    };
    addButtons(saveName, save, labels, actions);
    
    
    // These headings are not added to navigationElements, so keyboard focus skips them.
    addFamilyButtonsTitle(TXT.Get(TXT.SETTINGS_PLAY) + " SPITFIRE INFERNO");
    addFamilyButtonsTitle(TXT.Get(TXT.SETTINGS_PLAY) + " ADAM WOLFE");
    addFamilyButtonsTitle(TXT.Get(TXT.SETTINGS_PLAY) + " TANK SPANK");
}
}
