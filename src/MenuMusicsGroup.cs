/*
 * Builds the audio page with two headed sliders, for music and for sound effects. Each starts at
 * 1, saves under its own key, and passes its value to the matching SoundManager setter on change.
 */
using UnityEngine;

public class MenuMusicsGroup : MenuGroup
{
public void Construct(int currentPosition, bool isInGame)
{
    base.Construct(currentPosition, isInGame);

    addMenuTitle(TXT.Get(TXT.SETTINGS_MENU_NAME_AUDIO));

    // Music volume

    addFamilyButtonsTitle(TXT.Get(TXT.SETTINGS_MUSIC_VOLUME));
    addBar(SaveData.MUSIC_VOLUME, 1, SoundManager.SetVolumeMusic);

    // SFX volume

    addFamilyButtonsTitle(TXT.Get(TXT.SETTINGS_SFX_VOLUME));
    addBar(SaveData.SFX_VOLUME, 1, SoundManager.SetVolumeSFXMultiplier);
}
}
