/// <summary>
/// Builds the settings main menu as a column of buttons wired to the caller's actions, and handles
/// leaving for the map or title screen plus a save reset that needs four clicks. Each exit switches
/// state directly when no live game exists, or asks the game to exit to the same state otherwise.
/// </summary>
public class MainMenuGroup : MenuGroup
{
	private Flixel.Button resetButton;

	public int resetCount = 4;

	public void Construct(int currentPosition, bool isInGame, System.Action ActionContinue, System.Action ActionShowGameplayGroup, System.Action ActionShowControlsGroup, System.Action ActionShowGraphicsGroup, System.Action ActionShowMusicGroup, System.Action ActionShowCreditsGroup, System.Action ActionShowSytenixGroup, System.Action ActionShowStatsGroup)
	{
		Construct(currentPosition, isInGame);
		int clusterGap = 30;
		scrollFactorX = (scrollFactorY = 0f);
		addMenuTitle(TXT.Get(TXT.SETTINGS_MENU_NAME_MAIN_MENU));
		// The map button is added only when opened from inside a game.
		if (isInGame)
		{
			addButton(TXT.Get(TXT.SETTINGS_MENU_BACK_TO_MAP), ActionGoToMap);
		}
		addButton(TXT.Get(TXT.SETTINGS_MENU_NAME_VISUALS), ActionShowGraphicsGroup);
		addButton(TXT.Get(TXT.SETTINGS_MENU_NAME_AUDIO), ActionShowMusicGroup);
		addButton(TXT.Get(TXT.SETTINGS_STATS_MENU_NAME_CONTROLS), ActionShowControlsGroup);
		// dl is increased by clusterGap between the button clusters.
		dl += clusterGap;
		addButton(TXT.Get(TXT.SETTINGS_MENU_NAME_CREDITS), ActionShowCreditsGroup);
		addButton(TXT.Get(TXT.SETTINGS_MENU_NAME_STATS), ActionShowStatsGroup);
		resetButton = addButton(TXT.Get(TXT.SETTINGS_RESET_SAVE_DATA_START), resetSaveData);
		dl += clusterGap;
		addButton(TXT.Get(TXT.SETTINGS_MENU_NAME_GO_TO_TITLE_SCREEN), ActionQuitToDesktop);
	}

	private void ActionGoToMap()
	{
		if (game == null || !game.exists)
		{
			FlxG.switchState("LevelSelectionScreen");
		}
		else
		{
			game.exitGame("LevelSelectionScreen");
		}
	}

	private void ActionQuitToDesktop()
	{
		if (game == null || !game.exists)
		{
			FlxG.switchState("TitleState");
		}
		else
		{
			game.exitGame("TitleState");
		}
	}

	private void resetSaveData()
	{
		// Each click counts down from 4 and the label shows what remains, so clicks leave 3, 2 and
		// 1, and the fourth reaches 0, creates new save data and leaves for the title screen.
		resetCount--;
		if (resetCount <= 0)
		{
			saveData.CreateNewData();
			if (game == null || !game.exists)
			{
				FlxG.switchState("TitleState");
			}
			else
			{
				game.exitGame("TitleState");
			}
		}
		// At zero the label shows dots instead of a count.
		if (resetCount == 0)
		{
			resetButton.text.text = "...............";
		}
		else
		{
			resetButton.text.text = TXT.Get(TXT.SETTINGS_RESET_SAVE_DATA) + " " + resetCount;
		}
	}

	private void closeSaveDataWindow()
	{
	}

	public override void onExitedGroup()
	{
		closeSaveDataWindow();
	}
}
