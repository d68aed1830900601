/*
 * Plays the unlock of a mission button by showing its lock and hiding its play icon. Unless the
 * button is auto-unlocked, a key pops in at screen center and flies to the button while the
 * screen's target scroll follows it. It then breaks the lock with an explosion effect and a camera
 * shake. When the effect ends, side and survival missions fire the callback early and scroll back
 * before finishing; other missions finish at once.
 */
using Flixel;
using DG.Tweening;
using System.Collections.Generic;

public class LevelButtonAnimationUnlockedMission:LevelButtonAnimation 
{
	FlxSprite lockIcon;
	FlxSprite playIcon;
	FlxSprite key;
	LevelButtonGroup sourceGroup;
	float keyTargetX;
	float keyStartX;
	/// <summary>
	/// Duration of the key flight and of both scroll tweens; it drops from 1.5 to 1 when a key is
	/// used.
	/// </summary>
	float t = 1.5f;
	float scrollStartX;
	float startScrollX;
	KeySpawnedEffect keySpawnedEffect;
	public LevelButtonAnimationUnlockedMission(LevelButtonGroup button, FlxSprite lockIcon, FlxSprite playIcon, System.Action onAnimationFinished, List<LevelButtonData> unlocks):base(button)
	{
		//find out who unlocked this button
		if (unlocks != null) {
			// Later entries overwrite earlier ones, so the last non-null entry with a visualGroup
			// wins.
			foreach (LevelButtonData d in unlocks) {
				if (d != null)
				if (d.visualGroup != null)
					sourceGroup = d.visualGroup;
			}
		}
		buttonOnFinishedCallback = onAnimationFinished;
		this.lockIcon = lockIcon;
		this.playIcon = playIcon;
	}
	
	public override void play (float transitionTimeScale = 1, float delay = 0)
	{
		base.play(transitionTimeScale, 0);
		
		lockIcon.exists = true;
		if (playIcon != null)
			playIcon.exists = false;
		
		Sequence seq = DOTween.Sequence();
		SFX.KeyFlyingTowardsMissionLock();
		if (!button.unlockChecker.autoUnlocked) {
			t = 1f;
			keySpawnedEffect = LevelSelectionScreen.instance.keySpawnedEffect;
			LevelSelectionScreen.instance.keyLayer.add(keySpawnedEffect);
			key = FlxNew.Create<FlxSprite>().Construct(0, 0);
			key.loadGraphic(Data.instance.SpriteLSSlotKey[1]);
			LevelSelectionScreen.instance.keyLayer.add(key);
			scrollStartX = FlxG.camera.scrollX;
			key.scaleX = key.scaleY = 0;
			float keyScaleDurationMultiplier = 1;
			keyTargetX = button.midX;
			// The key starts at the world x of screen center: with scrollX 400 and FlxG.center
			// 320, it starts at 720.
			keyStartX = scrollStartX + FlxG.center;
			key._x = keyStartX;
			key._y = button.midY;
			keySpawnedEffect.play(key._x, key._y);
			seq.Append(DOTween.To((float newX) => { key.scaleX = newX; }, 0, keyScaleDurationMultiplier, 0.86f).SetEase(Ease.OutElastic));
			seq.Join(DOTween.To((float newX) => { key.scaleY = newX; }, 0, keyScaleDurationMultiplier, 0.86f).SetEase(Ease.OutElastic));
		
			seq.Append(DOTween.To((float newX) => { key._x = newX; }, keyStartX, keyTargetX, t).SetEase(Ease.InCubic));
			// Keyboard and scroll velocities are zeroed before the tween takes over targetScrollX.
			LevelSelectionScreen.instance.navigationByKeyboardVelocity = 0;
			//scroll to key
			LevelSelectionScreen.instance.scrollComponent.lastVelocity = 0;
			startScrollX = FlxG.camera.scrollX;
			// A target scroll of keyTargetX - FlxG.center puts the button at screen center: a midX
			// of 1500 gives 1180.
			seq.Join(DOTween.To((float newX) => { LevelSelectionScreen.instance.targetScrollX = newX; }, LevelSelectionScreen.instance.targetScrollX, keyTargetX - FlxG.center, t).SetEase(Ease.InCubic));
			seq.AppendCallback(onKeyReachedLock);
		}
		seq.Play();
	}
	void onKeyReachedLock()
	{
		lockIcon.exists = false;
		
		if (keySpawnedEffect != null) {
			LevelSelectionScreen.instance.keyLayer.remove(keySpawnedEffect);
			keySpawnedEffect = null;
		}
			
		LevelSelectionScreen.instance.lockExplosionEffect.play(lockIcon._x, lockIcon._y, onLockBreakingFinished);
		LevelSelectionScreen.instance.keyLayer.add(LevelSelectionScreen.instance.lockExplosionEffect);
		FlxG.camera.shake(0.1f, 0.5f);
		if(key != null)
			key.exists = false;
		SFX.KeyDestroyedMissionLock();
		(button as LevelButtonGroupMission).playShineEffect();
	}
	
	void onLockBreakingFinished()
	{
		LevelSelectionScreen.instance.keyLayer.remove(LevelSelectionScreen.instance.lockExplosionEffect);
		if(button.totalData.levelData.isSideMission || button.totalData.levelData.isSurvival)
		{
			// The flag is true only while the callback runs, and the callback is cleared so this
			// path fires it once.
			button.skipAutoSelectAfterUnlock = true;
			if(buttonOnFinishedCallback != null)
				buttonOnFinishedCallback();
			buttonOnFinishedCallback = null;
			button.skipAutoSelectAfterUnlock = false;
			Sequence seq = DOTween.Sequence();
			seq.SetDelay(0.5f);
			// After 0.5 s, scrolls from the button-centered position back to where the scroll was
			// before the key flew.
			seq.Append(DOTween.To((float newX) => { LevelSelectionScreen.instance.targetScrollX = newX; }, keyTargetX - FlxG.center, startScrollX, t).SetEase(Ease.InOutCubic));
			seq.AppendCallback(onFinished);
			seq.Play();
		}
		else
		{
			onFinished();
		}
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
