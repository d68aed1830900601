/*
 * A floating text that loses life over time and kills itself when life runs out. Only one combo
 * text is kept at a time: the one with the most life remaining.
 */
namespace Flixel
{
	public class FadeText : GameText
	{
		
		public bool lowerAlphaWithLowerLife;
		
		public float life = 1f;
		
		public float lifeMulti = 1f;
		
		public bool isComboText;
		
		public float pauseMovingUpTimer;

		public static float MIN_START_X = 4f;
	
		public static float MIN_START_Y = 160f;
	
		public void Construct()
		{
			base.Construct(0f, 0f, 500f, string.Empty, 28, "center", 14784002u, string.Empty, 0);
			this.alpha = 1f;
			base.addFilter(0f, 90f, 0u, 1f, 0f, 0f, 1f, 0.149f);
			base.setBorderStyle(FlxText.OUTLINE, 0u, 1.3f, 1f);
		}
		
		public override void reset()
		{
			base.reset();
			// After reset, life drains at 1.2 × lifeMulti per second, so with the default
			// multiplier of 1 a life of 0.9 lasts 0.75 seconds.
			this.life = 0.9f;
			this.acceleration.y = 0f;
			this.velocity.y = 0f;
			this.size = 28f;
			this.alignment = "center";
			this.color = 16765952u;
			this.alpha = 1f;
			this.isComboText = false;
			this.pauseMovingUpTimer = -1f;
			this.lifeMulti = 1f;
			this.width = (float)FlxG.height;
			this.velocity.x = 0f;
			this.acceleration.x = 0f;
			this.lowerAlphaWithLowerLife = false;
			this.scaleX = this.scaleY = 1f;
		}
		
		private void mergeNearbyFadeTexts()
		{
		}
		
		public override void update()
		{
			base.update();
			this.life -= this.lifeMulti * 1.2f * this.timeElapsed;
			if (this.lowerAlphaWithLowerLife)
			{
				// The scale follows a sine of life: it peaks at 1.5 when life is 0.5 and is 0 when
				// life is 0 or 1.
				this.scaleX = this.scaleY = 1.5f * UnityEngine.Mathf.Sin(this.life * 3.14159274f);
			}
			if (this.isComboText)
			{
				FadeText fadeText = null;
				for (int i = 0; i < this.game.fadeTextEffects.members.Count; i++)
				{
					FadeText fadeText2 = this.game.fadeTextEffects.members[i];
					if (fadeText2 != null && fadeText2.exists && fadeText2.isComboText)
					{
						if (fadeText == null || fadeText2.life > fadeText.life)
						{
							fadeText = fadeText2;
						}
					}
				}
				// Every other combo text hides itself each frame, leaving the one with the most
				// life remaining.
				if (fadeText != null && this != fadeText)
				{
					this.exists = false;
				}
			}
			if (this.life <= 0f)
			{
				this.kill();
			}
			this.pauseMovingUpTimer -= this.timeElapsed;
		}
		
		
		
	}
}
