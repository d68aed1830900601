/*
 * Game-play state that builds a Game for the level class taken from FlxG.nextClass and records
 * whether that level is a boss level. It then starts the game music. Each frame, back or return
 * input either closes the open settings menu or exits to the level selection screen.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayState : FlxState
{	
	public Type levelToPlay;
	public string lastCursorAnim = string.Empty;
	protected float animTimer;
	
	public override void create()
	{
		base.create();
		
		// nextClass is read here, so it must be set before this state is switched to.
		levelToPlay = FlxG.nextClass;
		
		name = "PLAYSTATE";
		addCursor = false;
		
		game = FlxNew.Create<Game>(false);
		game.Construct(0, levelToPlay);
		add(game);
		
		FlxState.isBossLevel = game.level.isBossLevel;
		
		setGameMusic();
	}
	
	public override void destroy()
	{
		game.destroy();
		// The game is destroyed and its reference cleared before the base teardown runs.
		game = null;
		
		base.destroy();
	}
	
	public override void update()
	{
		if(Controls.RETURN_TO_LAST_SCENE || Controls.MENU_BACK)
		{
			// if menu opened, close the menu instead of leaving
			if(game.menu != null && game.menu.settingsGroup.exists)
			{
				game.menu.settingsGroup.Back();
			}
			else
			{
				game.exitGame("LevelSelectionScreen");
			}
		}
		
		// Input is handled before base.update, so an exit request is issued before the children
		// update this frame.
		base.update();
	}
	
	public override void draw()
	{
		base.draw();
	}
}
