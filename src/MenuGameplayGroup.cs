/*
 * Builds the general settings page, which shows only its title. Its private helpers pass a save
 * slot index from 0 to 4, or a TextHandler.Language value cast to int, on to saveData.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuGameplayGroup : MenuGroup
{
    private MenuResetDataGroup resetDataGroup;

public void Construct(int currentPosition, bool isInGame)
{
    base.Construct(currentPosition, isInGame);

    addMenuTitle(TXT.Get(TXT.SETTINGS_MENU_NAME_GENERAL));
}

private void setSaveSlotA()
{
    saveData.setSaveDataSlot(0);
}

private void setSaveSlotB()
{
    saveData.setSaveDataSlot(1);
}

private void setSaveSlotC()
{
    saveData.setSaveDataSlot(2);
}

private void setSaveSlotD()
{
    saveData.setSaveDataSlot(3);
}

private void setSaveSlotE()
{
    saveData.setSaveDataSlot(4);
}

/// <summary>
/// setLanguage takes the language as an int, so each wrapper casts its enum value before calling
/// here.
/// </summary>
private void switchLanguage(int type)
{
    saveData.setLanguage(type);
}

private void switchLanguageToEnglish()
{
    switchLanguage((int) TextHandler.Language.ENGLISH);
}

private void switchLanguageToGerman()
{
    switchLanguage((int) TextHandler.Language.GERMAN);
}

private void switchLanguageToFrench()
{
    switchLanguage((int) TextHandler.Language.FRENCH);
}

/// <summary>
/// The Slavic option stores the RUSSIAN enum value.
/// </summary>
private void switchLanguageToSlavic()
{
    switchLanguage((int) TextHandler.Language.RUSSIAN);
}

}
