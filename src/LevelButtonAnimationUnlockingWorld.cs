/*
 * Plays the unlock of a world button. Unless the button is auto-unlocked, a key grows at screen
 * center to double size and flies to the button while the target scroll follows. It then breaks
 * the lock with an explosion effect, a shake and the button's shine. Finishing happens after the
 * explosion effect or, when auto-unlocked, when the sequence completes.
 */
using Flixel;
using DG.Tweening;

public class LevelButtonAnimationUnlockingWorld:LevelButtonAnimation 
{
	FlxSprite lockIcon;
	System.Action showUnlockedWorldElements;
	float worldWidth;
	FlxSprite key;
	public LevelButtonAnimationUnlockingWorld(LevelButtonGroup button, FlxSprite lockIcon, System.Action onAnimationFinished, float worldWidth):base(button)
	{
		this.worldWidth = worldWidth;
		buttonOnFinishedCallback = onAnimationFinished;
		this.lockIcon = lockIcon;
	}
	
	public override void play (float transitionTimeScale = 1, float delay = 0)
	{
		base.play(transitionTimeScale, 0);
		
		lockIcon.exists = true;
		
		float t = 1f;
		Sequence seq = DOTween.Sequence();
		SFX.KeyFlyingTowardsMissionLock();
		if (!button.unlockChecker.autoUnlocked) {
			t = 1f;
			key = FlxNew.Create<FlxSprite>().Construct(0, 0);
			key.loadGraphic(Data.instance.SpriteLSSlotKey[1]);
			LevelSelectionScreen.instance.keyLayer.add(key);
			float scrollStartX = FlxG.camera.scrollX;
			key.scaleX = key.scaleY = 0;
			// Despite its name, this is the key's final scale: it grows from 0 to 2.
			float keyScaleDurationMultiplier = 2f;
			float keyTargetX = button.midX;
			// Start and target match the mission version: from the world x of screen center to the
			// button's midX.
			float keyStartX = scrollStartX + FlxG.center;
			key._x = keyStartX;
			key._y = button.midY;
			seq.Append(DOTween.To((float newX) => { key.scaleX = newX; }, 0, keyScaleDurationMultiplier, 0.86f).SetEase(Ease.OutElastic));
			seq.Join(DOTween.To((float newX) => { key.scaleY = newX; }, 0, keyScaleDurationMultiplier, 0.86f).SetEase(Ease.OutElastic));
		
			seq.Append(DOTween.To((float newX) => { key._x = newX; }, keyStartX, keyTargetX, t).SetEase(Ease.InOutCubic));
			LevelSelectionScreen.instance.navigationByKeyboardVelocity = 0;
			//scroll to key
			LevelSelectionScreen.instance.scrollComponent.lastVelocity = 0;
			// Ends with the button centered, since target scroll equals midX minus FlxG.center.
			seq.Join(DOTween.To((float newX) => { LevelSelectionScreen.instance.targetScrollX = newX; }, LevelSelectionScreen.instance.targetScrollX, keyTargetX - FlxG.center, t).SetEase(Ease.InOutCubic));
			seq.AppendCallback(onKeyReachedLock);
		}
		// onFinished runs when the sequence completes only in the auto-unlocked case;
		// with a key, onLockBreakingFinished calls onFinished.
		if (button.unlockChecker.autoUnlocked)
			seq.OnComplete(onFinished);
		seq.Play();

	}
	void onKeyReachedLock()
	{
		lockIcon.exists = false;

		LevelSelectionScreen.instance.lockExplosionEffect.play(lockIcon._x, lockIcon._y, onLockBreakingFinished);
		LevelSelectionScreen.instance.keyLayer.add(LevelSelectionScreen.instance.lockExplosionEffect);
		FlxG.camera.shake(0.1f, 0.5f);
		if(key != null)
			key.exists = false;
		SFX.KeyDestroyedMissionLock();
		(button as LevelButtonGroupWorld).playShineEffect();
	}
	
	/// <summary>
	/// The explosion effect is removed from the key layer before finishing, so it no longer shows.
	/// </summary>
	void onLockBreakingFinished()
	{
		LevelSelectionScreen.instance.keyLayer.remove(LevelSelectionScreen.instance.lockExplosionEffect);
		onFinished();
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
