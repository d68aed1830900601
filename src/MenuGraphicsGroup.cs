/*
 * Builds the visuals page with three controls: a screen mode radio row, a V-Sync radio row and a
 * scanline slider. Each radio row is made by pairing labels[i] with actions[i] and handing them to
 * addButtons under a save key. addButtons restores and persists which button is checked. Each
 * action also passes its own int code to saveData. The slider drives the ScanlinesEffect found on
 * the main camera. All controls share one x offset so they stay in one column.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MenuGraphicsGroup : MenuGroup
{
    private ScanlinesEffect scanlinesEffect;

    public void Construct(int currentPosition, bool isInGame)
    {
        base.Construct(currentPosition, isInGame);

        // Looked up once here and written by onScanlineChanged, so the camera needs a
        // ScanlinesEffect component by the time Construct runs.
        scanlinesEffect = FlxG.camera.realCamera.GetComponent<ScanlinesEffect>();

        // A shared shift of 60 px to the left, passed to every heading, button row and slider on
        // this page.
        float offx = -60f;

        addMenuTitle(TXT.Get(TXT.SETTINGS_MENU_NAME_VISUALS));

        addFamilyButtonsTitle(TXT.Get(TXT.SETTINGS_SCREEN_MODE), 0, offx);
        string saveName = SaveData.SCREEN_MODE;
        string save = SaveData.SCREEN_MODE;
        // The label order must match the action order below, because addButtons pairs them by
        // index and saves the checked index. Full screen is index 0 and windowed is index 1.
        List<string> labels = new List<string>()
        {
            TXT.Get(TXT.SETTINGS_SCREEN_MODE_FULL),
            TXT.Get(TXT.SETTINGS_SCREEN_MODE_WINDOWED),
        };
        List<System.Action> actions = new List<System.Action>()
        {
            onFullScreenModeSelected,
            onWindowedModeSelected,
        };
        addButtons(saveName, save, labels, actions, 16, offx);

        addFamilyButtonsTitle(TXT.Get(TXT.SETTINGS_SCREEN_MODE_V_SYNC), 0, offx);
        string saveName2 = SaveData.V_SYNC;
        string save2 = SaveData.V_SYNC;
        labels = new List<string>()
        {
            TXT.Get(TXT.SETTINGS_SCREEN_MODE_V_SYNC_ON),
            TXT.Get(TXT.SETTINGS_SCREEN_MODE_V_SYNC_OFF),
        };
        actions = new List<System.Action>()
        {
            onVSYNCON,
            onVSYNCOFF
        };
        addButtons(saveName2, save2, labels, actions, 16, offx);

        addFamilyButtonsTitle(TXT.Get(TXT.SETTINGS_SCANLINE), 0, offx);
        // The slider starts at 0. Its saved value and change callback are handled inside
        // UISlideBar under the SCANLINE key.
        addBar(SaveData.SCANLINE, 0f, onScanlineChanged, offx);
    }

    /// <summary>
    /// On stores 0 and off stores 1, in the same order as the V-Sync buttons.
    /// </summary>
    private void onVSYNCON()
    {
        saveData.setVSYNC(0);
    }

    private void onVSYNCOFF()
    {
        saveData.setVSYNC(1);
    }

    private void onQualitySetHigh()
    {
        saveData.setQualitySettings(0);
    }

    private void onQualitySetMedium()
    {
        saveData.setQualitySettings(1);
    }

    private void onQualitySetLow()
    {
        saveData.setQualitySettings(2);
    }

    private void onResolutionChanged()
    {
    }

    /// <summary>
    /// Windowed mode passes 1 and full screen passes 0, matching the button order in Construct.
    /// </summary>
    private void onWindowedModeSelected()
    {
        saveData.setFullScreenWindowedMode(1);
    }

    private void onFullScreenModeSelected()
    {
        saveData.setFullScreenWindowedMode(0);
    }

    /// <summary>
    /// The slider value runs from 0 to 1 and sets the intensity directly; for example, 0.3 enables
    /// the effect at intensity 0.3. Only an exact 0 disables the component.
    /// </summary>
    private void onScanlineChanged(float valueFrom0to1)
    {
        scanlinesEffect.lineIntensity = valueFrom0to1;
        scanlinesEffect.enabled       = valueFrom0to1 > 0;
    }
}
