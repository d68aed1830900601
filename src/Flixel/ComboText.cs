/*
 * A combo counter text with a companion overlay text and a thin vertical bar whose height follows
 * a ratio. Setting the text copies it to the overlay and to tempText. The overlay is moved to this
 * text's position after each draw. Each update raises activatedWarning while the player's
 * comboTimer is below 0.5 and clears it otherwise.
 */
using DG.Tweening;
namespace Flixel
{
	public class ComboText : GameText
	{
		
		
		protected bool activatedWarning;
		
		
		protected FlxSprite fillingBar;
		
		
		protected GameText overlayText;
		
		
		protected float lastPercentage = 1000f;
		
		
		protected FlxRect alphaMaskRect;
		
		
		protected GameText tempText;
		
		
		protected float barHeight;

		
		protected float percentage;
		
		
		protected int skipCounter;
		
		
		public void Construct(float width = 0f)
		{
			base.Construct(0f, 0f, width, string.Empty, 28, "center",  16747550u, string.Empty, 0);
			base.setBorderStyle(FlxText.OUTLINE, 16711680u, 1f, 1f);
			this.overlayText = FlxNew.CreateText<GameText>(false);
			this.overlayText.Construct(0f, 0f, width, string.Empty, (int)this.size, this.alignment, 16776960u, string.Empty, 0);
			this.overlayText.setBorderStyle(FlxText.OUTLINE, 16747550u, 1f, 1f);
			this.alphaMaskRect = new FlxRect(0f, 0f, width, 38f);
			this.fillingBar = FlxNew.Create<FlxSprite>(false);
			this.fillingBar.Construct(0f, 0f, null, false);
			// The bar is a 1×1 pixel graphic stretched by scale. With originY set to 1, scaleY
			// grows it from its bottom edge at y = barHeight.
			this.fillingBar.makeGraphic(1f, 1f, 4294937630u);
			this.fillingBar.originY = 1f;
			this.fillingBar.y = 0f;
			this.fillingBar.x = (float)(FlxG.height + 6);
			this.barHeight = (float)FlxG.height;
			this.fillingBar.y = this.barHeight;
			// The bar starts full: scaleY equals barHeight, and setAlphaMaskRatio later scales it
			// by the given ratio.
			this.fillingBar.scaleY = this.barHeight;
			this.fillingBar.scaleX = 2f;
			this.fillingBar.originX = 0f;
		}
		
		public override string text
		{
			get
			{
				return this.textField.text;
			}
			set
			{
				this.textField.text = value;
				if (this.overlayText != null)
				{
					// This reads the getter, which returns the textField value just assigned, so
					// the copies match the new text.
					this.overlayText.text = text;
				}
				if (this.tempText != null)
				{
					this.tempText.text = text;
				}
				this.x = this.x;
				this.y = this.y;
			}
		}
		
		public void setAlphaMaskRatio(float percentage)
		{
			this.percentage = percentage;
			// The ratio multiplies the full height: with a barHeight of 600, a percentage of 0.5
			// gives a bar 300 pixels tall.
			this.fillingBar.scaleY = this.barHeight * percentage;
			this.lastPercentage = percentage;
		}
		
		public override void update()
		{
			if (this.player.comboTimer < 0.5f)
			{
				if (!this.activatedWarning)
				{
					this.activatedWarning = true;
				}
			}
			else
			{
				this.activatedWarning = false;
			}
			base.update();
		}
		
		public override void draw()
		{
			base.draw();
			this.overlayText.x = this.x;
			this.overlayText.y = this.y;
		}
		
		/// <summary>
		/// The overlay and temp texts are destroyed before the base text, and each field is cleared
		/// even when it was already null.
		/// </summary>
		public override void destroy()
		{
			if (this.overlayText != null)
			{
				this.overlayText.destroy();
			}
			this.overlayText = null;
			if (this.tempText != null)
			{
				this.tempText.destroy();
			}
			this.tempText = null;
			base.destroy();
		}
		
		
	}
}
