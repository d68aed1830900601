/*
 * A bar drawn over a lagging damage bar. When the value drops, the damage bar shrinks at 0.5 per
 * second until it catches up, and it snaps up at once when the value rises.
 */
namespace Flixel
{	
	public class FadeBar : AlphaMaskedBar
	{

		public AlphaMaskedBar damageBar;
		
		public void Construct(float X, float Y,  UnityEngine.Sprite Graphic, UnityEngine.Sprite DamageGraphic)
		{
			base.Construct(X, Y, Graphic, 1f, 1f);
			this.damageBar = FlxNew.Create<AlphaMaskedBar>(false);
			this.damageBar.Construct(X, Y, DamageGraphic, 1f, 1f);
		}
		
		
		public override void draw()
		{
			// Negative values are clamped to zero before the comparison, so the damage bar never
			// chases a value below empty.
			if (this.barScale < 0f)
			{
				this.barScale = 0f;
			}
			if (this.damageBar.barScale > this.barScale)
			{
				// A drop from 1 to 0.6 takes the damage bar 0.8 seconds to reach the new value.
				this.damageBar.barScale -= 0.5f * this.timeElapsed;
			}
			if (this.damageBar.barScale < this.barScale)
			{
				this.damageBar.barScale = this.barScale;
			}
			// The damage bar is drawn first, so the main bar covers it and only the lagging part
			// shows.
			this.damageBar.draw();
			base.draw();
		}
		
		public override void destroy()
		{
			if (this.damageBar != null)
			{
				this.damageBar.destroy();
			}
			this.damageBar = null;
			base.destroy();
		}
	}
}
