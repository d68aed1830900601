/*
 * Screen-fixed trophy icon that flies from a start point to the center of a target sprite and then
 * pops; instances come from a shared pool. spawn takes an instance from the static group, which
 * CreateGroup must create first, reloads its graphic and calls start. start builds a DOTween
 * sequence, and when the sequence ends, onTweenFinished hides the sprite and invokes
 * onDestinationReached.
 */
using UnityEngine;
using DG.Tweening;

public class TrophyFlyingEffect : FlxSprite {
	private float life;
	public System.Action onDestinationReached;
	private Sequence flyingInTween;
	
	private float startX;
	private float startY;
	private float targetX;
	private float targetY;
	
	public static FlxTypedGroupTrophyFlyingEffect group;
	
	public float maxLife = 1f;
	public float startScale = 1.5f;
	public float targetScaleX = 1f;
	public float targetScaleY = 1f;
	
	public TrophyFlyingEffect() {
		
	}
	
	public void Construct() {
		Construct (0, 0);
		loadGraphic(Data.instance.SpriteMapUITrophyIcon);
		shakesOpposite = false;
		scrollFactorX = scrollFactorY = 0f;
	}
	

	void onTweenFinished() {
		visible = false;
		flyingInTween.Complete ();
		flyingInTween.Kill ();
		flyingInTween = null;
		onDestinationReached ();
	}

	public static TrophyFlyingEffect spawn(Sprite[] sprite, float startX, float startY, System.Action onDestinationReached, float maxLife, FlxSprite targetSprite) {
		// Instances can come back from the pool already constructed, so Construct runs only for
		// new ones, and the fields below are set again on every spawn.
		TrophyFlyingEffect trophyFX = group.recycleFromThis ();
		if(!trophyFX._constructed) {
			trophyFX.Construct();
		}

		trophyFX.loadGraphic(sprite, true);
		// Two single-frame animations over the loaded sheet; the flight shows frame 1.
		trophyFX.animation.add("0", new System.Collections.Generic.List<int>(new int[]{0}), 30);
		trophyFX.animation.add("1", new System.Collections.Generic.List<int>(new int[]{1}), 30);
		trophyFX.animation.play("1");
		trophyFX.reset ();

		trophyFX.maxLife = maxLife;
		trophyFX.targetScaleX = 1f;
		trophyFX.targetScaleY = 1f;
		trophyFX.scaleX = trophyFX.scaleY = 1f;
		trophyFX.onDestinationReached = onDestinationReached;

		// The target is the center of the target sprite in screen coordinates, matching the zero
		// scroll factor.
		float targetX = (targetSprite.screenX + targetSprite.width * 0.5f);
		float targetY = (targetSprite.screenY + targetSprite.height * 0.5f);

		trophyFX.start (startX, startY, targetX, targetY);
		return trophyFX;
	}

	public void start(float startX, float startY, float targetX, float targetY) {
		this.startX = startX;
		this.startY = startY;
		this.targetX = targetX;
		this.targetY = targetY;
		_x = startX;
		_y = startY;

		scrollFactorX = scrollFactorY = 0f;
		flyingInTween = DOTween.Sequence ();
		float curScaleX = scaleX;
		float curScaleY = scaleY;
		// x and y move together for 0.72 s. x moves linearly and y eases in, so the path curves.
		// The scale then grows from 1 to 1.8 over 0.08 s. The next step starts at 2 and shrinks to
		// 0.3 over 0.16 s, for 0.96 s in all.
		flyingInTween.Append (DOTween.To ((float newX) => {_x = newX;}, startX, targetX, 0.72f).SetEase (Ease.Linear));
		flyingInTween.Join (DOTween.To ((float newX) => {_y = newX;}, startY, targetY, 0.72f).SetEase (Ease.InQuad));

		flyingInTween.Append(DOTween.To(
			(float newX) => {
				scale = newX;
			}, 1.0f, 1.8f, 0.08f
		).SetEase(Ease.OutQuad));

		flyingInTween.Append(DOTween.To(
			(float newX) => {
				scale = newX; ;
			}, 2, 0.3f, 0.16f
		).SetEase(Ease.InCubic));

		// The callback is the sequence's last step, so onDestinationReached runs after the shrink.
		flyingInTween.AppendCallback (onTweenFinished);

		
		flyingInTween.Play ();
	}
	
	public override void reset() {
		base.reset();
		life = 0;
	}

	public override void update() {
		base.update();
	}
	
	public override void draw() {
		base.draw ();
	}
	
	public static void CreateGroup() {
		group = FlxNew.Create<FlxTypedGroupTrophyFlyingEffect> ();
		group.Construct (0);
	}
}
