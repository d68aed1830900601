/*
 * A text that can carry a progress overlay sprite scaled by a ratio and play a flash warning
 * tween. AddOverlay must run before setAlphaMaskRatio, and before draw in goal modes that use the
 * overlay, because both dereference the overlay. The warning saves the current pose and tweens out
 * and back as a two-phase DOTween sequence. Its completion callback restores the saved pose
 * exactly.
 */
using UnityEngine;
using System.Collections;using DG.Tweening;

namespace Flixel
{
	public class ProgressTextBar : GameText
	{
		
		public ProgressTextBar()
		{
		}
		
		private float startOffsetX; 
		
		private float startOffsetY; 
		
		private int startSize;
		
		protected FlxSprite progressOverlayText;
		
		private float startANgle;
		
		public override void Construct([System.Runtime.InteropServices.Optional, System.Runtime.InteropServices.DefaultParameterValue(0f)] float x, [System.Runtime.InteropServices.Optional, System.Runtime.InteropServices.DefaultParameterValue(0f)] float y,  [System.Runtime.InteropServices.Optional, System.Runtime.InteropServices.DefaultParameterValue(1f)] float width, [System.Runtime.InteropServices.Optional, System.Runtime.InteropServices.DefaultParameterValue("")] string text,  [System.Runtime.InteropServices.Optional, System.Runtime.InteropServices.DefaultParameterValue(24)] int size,  [System.Runtime.InteropServices.Optional, System.Runtime.InteropServices.DefaultParameterValue("left")] string alignment,  [System.Runtime.InteropServices.Optional, System.Runtime.InteropServices.DefaultParameterValue(14784002u)] uint color,  [System.Runtime.InteropServices.Optional, System.Runtime.InteropServices.DefaultParameterValue("")] string font,  [System.Runtime.InteropServices.Optional, System.Runtime.InteropServices.DefaultParameterValue(BlendModes.BlendMode.NORMAL)] BlendModes.BlendMode blend)
		{
			base.Construct(x, y, width, text, size, alignment, color, font, blend);
			// The base size is recorded here so the flash warning can grow relative to it and
			// return to it.
			this.startSize = size;
		}
		
		public void AddOverlay(int w)
		{
			this.progressOverlayText = FlxNew.Create<FlxSprite>(false);
			this.progressOverlayText.Construct(0f, 0f, null, false);
			// The overlay is a single dot stretched to w pixels wide. Setting scaleY to 13 is
			// immediately overridden by setAlphaMaskRatio(0), so the overlay starts empty.
			this.progressOverlayText.loadGraphic(Data.instance.SpriteDotFEDD00, false, false, 0, 0);
			this.progressOverlayText.scaleX = (float)w;
			this.progressOverlayText.scaleY = 13f;
			this.setAlphaMaskRatio(0f);
			// originY of 13 anchors the scaling at that point, so changing scaleY resizes the
			// overlay around it.
			this.progressOverlayText.originY = 13f;
		}
		
		public void activateFlashWarning()
		{
			// The pose is captured before the tweens start, so both the return phase and
			// onFlashWarningFinished go back to these values.
			this.startOffsetX = this.x;
			this.startANgle = this.angle;
			this.startOffsetY = this.y;
			float duration = 1.6f;
			this.color = 16737792u;
			Sequence s = DOTween.Sequence();
			// Phase one lasts 1.6 seconds: the text grows 10 points over startSize, moves 6 pixels
			// right and down, and turns 12 degrees. Joined tweens run alongside the appended one.
			s.Append(DOTween.To(newX=>size = newX, size, startSize + 10, duration).SetEase(Ease.InOutBounce));
			s.Join(DOTween.To(newX=>x = newX, x, x + 6, duration).SetEase(Ease.InOutBounce));
			s.Join(DOTween.To(newX=>y = newX, y, y + 6, duration).SetEase(Ease.InOutBounce));
			s.Join(DOTween.To(newX=>angle = newX, angle, angle + 12, duration).SetEase(Ease.InOutBounce));
			
			// Phase two starts after phase one, so the full warning lasts 3.2 seconds.
			s.Append(DOTween.To(newX=>size = newX, size, startSize, duration).SetEase(Ease.InOutBounce));
			s.Join(DOTween.To(newX=>x = newX, x, startOffsetX, duration).SetEase(Ease.InOutBounce));
			s.Join(DOTween.To(newX=>y = newX, y, startOffsetY, duration).SetEase(Ease.InOutBounce));
			s.Join(DOTween.To(newX=>angle = newX, angle, startANgle, duration).SetEase(Ease.InOutBounce));
			
			s.OnComplete(onFlashWarningFinished);
			
			s.Play();
		}
		
		public void onFlashWarningFinished()
		{
			// The values are reapplied exactly in case the bounce easing left any of them off
			// target, and the colour is reset.
			x = startOffsetX;
			y = startOffsetY;
			size = startSize;
			angle = startANgle;
			this.color = 16777215u;
		}
		
		protected float percentage;
		
		/// <summary>
		/// Starting at 1000 makes the first call always apply the ratio; later calls with an
		/// unchanged ratio leave the overlay scale alone.
		/// </summary>
		protected float lastPercentage = 1000f;
		
		public void setAlphaMaskRatio(float percentage)
		{
			this.percentage = percentage;
			if (this.lastPercentage != percentage)
			{
				// The ratio scales the 13 pixel bar height that AddOverlay sets, so 1 fills the bar.
				this.progressOverlayText.scaleY = percentage * 13f;
			}
			this.lastPercentage = percentage;
		}
		
		public override void draw()
		{
			base.draw();
			// Only these four goal types position and update the overlay, on the right edge of the
			// text at the same vertical position.
			if (this.level.goalType == Level.GOAL_GRIND_EDGES || this.level.goalType == Level.GOAL_SURVIVE_X_SECONDS || this.level.goalType == Level.GOAL_GATHER_ENERGY_FROM_TOWERS || this.level.goalType == Level.GOAL_PROTECT_X_TOWERS)
			{
				this.progressOverlayText.x = this.x + this.width - this.progressOverlayText.width - 2f; // -2 Is Padding from edge. FlxGraphic is bigger than it seems
				this.progressOverlayText._y = this._y;
				this.progressOverlayText.update();
			}
		}
		
		public override void destroy()
		{
			if (this.progressOverlayText != null)
			{
				this.progressOverlayText.destroy();
			}
			this.progressOverlayText = null;
			base.destroy();
		}
	}
}
