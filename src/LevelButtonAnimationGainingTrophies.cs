/*
 * Plays the gain of one award on a level button. The award icon pops in, a flying copy travels to
 * the matching progress bar icon, and on arrival the bar's fill is tweened from its old value to
 * its new one before the animation finishes. trophyType picks the bar and slot sprites: 1 is
 * trophy, 2 star, 3 crown, and anything else key. The static isActive is true from play until
 * onFinished.
 */
using System;

using UnityEngine;

using DG.Tweening;

public class LevelButtonAnimationGainingTrophies : LevelButtonAnimation
{
    int addStarsAmount;

    float coloringTime;

    System.Action onStepFinishedAction;

    LevelButtonTrophy trophies;

    int startIndex;

    public static bool isActive = false;
	private int trophyType;

    float fillBarStartValue;

    AwardsProgressionBarGroup targetFillBarGroup;

    /// <summary>
    /// onAnimationFinished is stored as the step callback. It runs when the flying icon reaches the
    /// bar, before the fill tween, not at the end of the animation.
    /// </summary>
    public LevelButtonAnimationGainingTrophies(LevelButtonGroup button, LevelButtonTrophy trophies, System.Action onAnimationFinished, int startIndex = 0, int trophyType = 0) : base(button)
    {
        this.onStepFinishedAction = onAnimationFinished;
        this.trophies = trophies;
        this.startIndex = startIndex;
		this.trophyType = trophyType;
    }

    /// <summary>
    /// finishedSequence is created before scrollToDestination appends to it, so the scroll tween
    /// runs first and the pop follows.
    /// </summary>
    public override void play(float transitionTimeScale = 1f, float delay = 0)
    {   
        base.play(transitionTimeScale, 0);

        isActive = true;
        
        finishedSequence = DOTween.Sequence();

        scrollToDestination();
        
        float scaleTime = 0.8f * transitionTimeScale;
        
        float starDelay = 2.5f;
        
        coloringTime = 0;
        
        float dur = 0.2f;
        // The award pops from scale 0 up to 1.5 and back to 1, taking 0.2 s each way, after the
        // scroll tween. unlock runs immediately, before the sequence plays.
        for (int index = 0; index < 1; index++)
        {
            LevelButtonTrophy trophy = trophies;
            trophy.unlock();
            
            trophy.scaleX = trophy.scaleY = 0;
            
            finishedSequence.Append(DOTween.To((float newX3) => {trophy.scaleX = newX3;}, 0, 1.5f, dur).SetEase(Ease.InQuad));
            finishedSequence.Join(DOTween.To((float newX3) => {trophy.scaleY = newX3;}, 0, 1.5f, dur).SetEase(Ease.InQuad));
            finishedSequence.Append(DOTween.To((float newX3) => {trophy.scaleX = newX3;}, 1.5f, 1, dur).SetEase(Ease.InQuad));
            finishedSequence.Join(DOTween.To((float newX3) => {trophy.scaleY = newX3;}, 1.5f, 1, dur).SetEase(Ease.InQuad));
        }

        // The flight target is the centre of the chosen bar icon in screen coordinates, matching
        // the start point taken from the award's screen position.
        float targetX = 0, targetY = 0;
        
        Sprite[] fillSprites;
        FlxSprite iconFlx;
        
        if (trophyType == 1)
        {
            fillSprites = Data.instance.SpriteLSSlotTrophy;
            
            iconFlx = LevelSelectionScreen.instance.GetAwardsProgressionGroup().trophyBar.icon;
            
            targetFillBarGroup = LevelSelectionScreen.instance.GetAwardsProgressionGroup().trophyBar;
            
            targetX = LevelSelectionScreen.instance.GetAwardsProgressionGroup().trophyBar.icon.screenX + LevelSelectionScreen.instance.GetAwardsProgressionGroup().trophyBar.icon.width * 0.5f;
            targetY = LevelSelectionScreen.instance.GetAwardsProgressionGroup().trophyBar.icon.screenY + LevelSelectionScreen.instance.GetAwardsProgressionGroup().trophyBar.icon.height * 0.5f;
        }
        else if (trophyType == 2)
        {
            fillSprites = Data.instance.SpriteLSSlotStar;
            
            iconFlx = LevelSelectionScreen.instance.GetAwardsProgressionGroup().starBar.icon;
            
            targetFillBarGroup = LevelSelectionScreen.instance.GetAwardsProgressionGroup().starBar;
            
            targetX = LevelSelectionScreen.instance.GetAwardsProgressionGroup().starBar.icon.screenX + LevelSelectionScreen.instance.GetAwardsProgressionGroup().starBar.icon.width * 0.5f;
            targetY = LevelSelectionScreen.instance.GetAwardsProgressionGroup().starBar.icon.screenY + LevelSelectionScreen.instance.GetAwardsProgressionGroup().starBar.icon.height * 0.5f;
        }
        else if (trophyType == 3)
        {
            fillSprites = Data.instance.SpriteLSSlotCrown;
            
            iconFlx = LevelSelectionScreen.instance.GetAwardsProgressionGroup().crownBar.icon;
            
            targetFillBarGroup = LevelSelectionScreen.instance.GetAwardsProgressionGroup().crownBar;
            
            targetX = LevelSelectionScreen.instance.GetAwardsProgressionGroup().crownBar.icon.screenX + LevelSelectionScreen.instance.GetAwardsProgressionGroup().crownBar.icon.width * 0.5f;
            targetY = LevelSelectionScreen.instance.GetAwardsProgressionGroup().crownBar.icon.screenY + LevelSelectionScreen.instance.GetAwardsProgressionGroup().crownBar.icon.height * 0.5f;
        }
        else
        {
            fillSprites = Data.instance.SpriteLSSlotKey;
            
            iconFlx = LevelSelectionScreen.instance.GetAwardsProgressionGroup().keyBar.icon;
            
            targetFillBarGroup = LevelSelectionScreen.instance.GetAwardsProgressionGroup().keyBar;
            
            targetX = iconFlx.screenX + LevelSelectionScreen.instance.GetAwardsProgressionGroup().keyBar.icon.width * 0.5f;
            targetY = iconFlx.screenY + LevelSelectionScreen.instance.GetAwardsProgressionGroup().keyBar.icon.height * 0.5f;
        }

        // The flying icon is spawned when play runs, alongside the sequence rather than appended
        // to it; trophyReachedBar runs on arrival.
        TrophyFlyingEffect star = TrophyFlyingEffect.spawn(fillSprites, trophies.screenX + trophies.width * 0.5f, 
            trophies.screenY + trophies.height * 0.5f, trophyReachedBar, 1.2f, iconFlx);

        finishedSequence.Play();
    }

    /// <summary>
    /// startingProgress is read before onStepFinished and the tween's end value after it. So if the
    /// step callback refreshes the bar, the fill animates from the old value to the new one. The
    /// fill is tinted white while it charges and restored in onBarFilled.
    /// </summary>
    public void trophyReachedBar()
    {
        float startingProgress = targetFillBarGroup.progressExternal;
        
        onStepFinished();
        
        Sequence finishedSequence = DOTween.Sequence();

        float dur = 0.3f;

        targetFillBarGroup.fillSprite.color = 0xFFFFFF;

        // Each tween step sets progressExternal, which redraws the fill without changing the bar's
        // stored currentProgress during the 0.3 s.
        finishedSequence.Append(DOTween.To(
                (float newX3) => {targetFillBarGroup.progressExternal = newX3;}, startingProgress, targetFillBarGroup.progressExternal,
                dur)
            .SetEase(Ease.OutQuad));
        
        finishedSequence.AppendCallback(onBarFilled);
        
        finishedSequence.Play();
        
        SFX.TrophyReachedAwardProgressBarAndFalledIntoIt();
        SFX.AwardProgressBarChargingUp();
    }

    /// <summary>
    /// Runs when the fill tween ends. It asks the screen to show a new award if the unlock queue
    /// holds one, restores the bar's tint and ends the animation.
    /// </summary>
    public void onBarFilled()
    {
        if (AwardsData.awardsUnlockedQueue.Count > 0)
        {
            LevelSelectionScreen.instance.checkIsThereNewAward();
        }
        
        targetFillBarGroup.fillSprite.color = (uint)targetFillBarGroup.fillColor;

        onFinished();
        
        SFX.AwardProgressBarFinishedCharging();
    }

    void onStepFinished()
    {
        onStepFinishedAction();
    }

    /// <summary>
    /// Clears the static isActive so other code sees that no gain animation is running.
    /// </summary>
    public override void onFinished()
    {
        base.onFinished();

        isFinished = true;

        isActive = false;
    }

    public void update()
    {
        
    }
}
