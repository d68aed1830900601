/*
 * Builds a page that hosts a ResetDataWarning. The warning is given resetData as its action and
 * onWindowClosed as its close callback, and leaving the group calls the same callback.
 */
using System;
using UnityEngine;
using UnityEngine.UI;


public class MenuResetDataGroup : MenuGroup
{
private ResetDataWarning resetDataWarning;
private Action           onWindowClosed;

public void Construct(int currentPosition, bool isInGame, Action onWindowClosed)
{
    Construct(currentPosition, isInGame);

    this.onWindowClosed = onWindowClosed;
    
    // The warning lives on a new GameObject and is constructed twice: first as a group, then with
    // its action, position and callback.
    resetDataWarning = new GameObject().AddComponent<ResetDataWarning>();
    resetDataWarning.Construct(0);
    add(resetDataWarning);

    resetDataWarning.Construct(resetData, SettingsGroup.MENU_TEXT_X, 100, onWindowClosed);
}

public void resetData()
{
    // Create a new data.
    saveData.CreateNewData();
}

public override void onExitedGroup()
{
    // Called with no null check, so a callback must have been supplied to Construct.
    onWindowClosed();
}

}
