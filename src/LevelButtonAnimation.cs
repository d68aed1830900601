/*
 * Base for level-button animations. play marks the animation as playing and stores the time scale,
 * and onFinished flags completion and invokes buttonOnFinishedCallback when one is set. Subclasses
 * build a DOTween sequence in finishedSequence and use the helpers to scroll the screen to the
 * button and play sounds.
 */
using UnityEngine;

using DG.Tweening;

public class LevelButtonAnimation
{
    public System.Action buttonOnFinishedCallback;

    public float transitionTimeScale = 1f;
    public LevelButtonGroup button;
    
    protected Sprite startSprite, endSprite;

    public bool isPlaying, isFinished;

    protected Sequence finishedSequence;

    protected float targetScrollX = 0;

    static int counter = 0;

    public LevelButtonAnimation(LevelButtonGroup button)
    {
        this.button = button;

        calculateTargetScrollX();
    }

    public virtual void play(float transitionTimeScale = 1f, float delay = 0)
    {
        isPlaying = true;
        this.transitionTimeScale = transitionTimeScale;
    }

    public virtual void onFinished()
    {
        isFinished = true;

        if (buttonOnFinishedCallback != null)
        {
            buttonOnFinishedCallback();
        }
    }

    /// <summary>
    /// Appends a 0.25 s linear tween of the screen's targetScrollX, so finishedSequence must exist
    /// first. The two half-width terms cancel, leaving button.midX - button.width; for example,
    /// midX 500 and width 80 scroll to 420.
    /// </summary>
    protected virtual void scrollToDestination()
    {
        finishedSequence.Append(DOTween.To((float newX3) => {LevelSelectionScreen.instance.targetScrollX = newX3;}, LevelSelectionScreen.instance.targetScrollX,
                button.midX + (FlxG.camera.realCamera.upscaledWidth - FlxG.center) * 0.5f - button.width * 0.5f * 2 - (FlxG.camera.realCamera.upscaledWidth - FlxG.center) * 0.5f,
                0.25f //slideDuration
            )
            .SetEase(Ease.Linear)
        );
    }

    protected void calculateTargetScrollX()
    {
    }

    /// <summary>
    /// counter is static and shared by all animations. It cycles through 0 to progressSounds.Count
    /// - 1, so successive unlocks step through the progress sounds.
    /// </summary>
    protected void playUnlockedSound()
    {
        SFX.OnMapButtonShown(counter);
        FlxG.camera.shake(0.1f, 0.1f);

        counter ++;

        if (counter > SFX.progressSounds.Count - 1)
        {
           counter = 0;
        }
    }

    protected void playFallSound()
    {
        SFX.UIElementsHitsGround();
        FlxG.camera.shake(0.1f, 0.1f);
    }

    public virtual void update()
    {
        
    }
}
