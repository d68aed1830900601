/*
 * Title screen menu group. Its Construct runs the MenuGroup setup with the given position and
 * in-game flag, then fixes the group to the screen. ActionGoToMap switches to the level selection
 * state.
 */
using System;
using UnityEngine;
using Flixel;
using Rewired;

public class TitleMenuGroup : MenuGroup
{
	public int resetCount = 4;

    public TitleMenuGroup() : base()
    {
    }

    public void Construct(int currentPosition, bool isInGame, Action ActionContinue)
    {
        Construct(currentPosition, isInGame);

        scrollFactorX = scrollFactorY = 0;
    }

    void ActionGoToMap()
    {
        FlxG.switchState("LevelSelectionScreen", false, null);
    }

    public override void onExitedGroup()
    {
    }
}
