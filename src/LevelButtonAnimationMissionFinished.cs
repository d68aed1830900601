/*
 * Stores the caller's callback in buttonOnFinishedCallback, hands play to the base with the delay
 * forced to zero, and sets isFinished after the base's onFinished runs.
 */
using Flixel;
using DG.Tweening;

public class LevelButtonAnimationMissionFinished:LevelButtonAnimation 
{
	public LevelButtonAnimationMissionFinished(LevelButtonGroup button, System.Action onAnimationFinished):base(button)
	{
		buttonOnFinishedCallback = onAnimationFinished;
	}
	
	public override void play (float transitionTimeScale = 1, float delay = 0)
	{
		base.play(transitionTimeScale, 0);
	}
	
	protected override void scrollToDestination ()
	{
		base.scrollToDestination();
	}
	
	public override void onFinished ()
	{
		base.onFinished();
		isFinished = true;
	}
	
	public void update()
	{
	}
}
