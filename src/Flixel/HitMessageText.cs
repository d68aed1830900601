/*
 * A message text that lives 0.7 seconds after each activate. Its life counts down one unit per
 * second, and the text is killed once life reaches zero.
 */
namespace Flixel
{
	public class HitMessageText : GameText
	{

		public float life = 1.4f;

		public void Construct(string message)
		{
			// It is built at its current x and y position, spanning the full game width.
			base.Construct(this.x, this.y, (float)FlxG.width, message, 30, "left", 15146783u, string.Empty, 0);
			base.addFilter(0f, 90f, 0u, 1f, 0f, 0f, 1f, 0.149f);
			this.setBorderStyle(FlxText.OUTLINE, 0u, 1.3f, 1f);
			this.checkOnScreen = false;
		}
		
		public void activate(string message)
		{
			// Setting the text, restoring life and setting exists together let a killed message be
			// reused.
			this.text = message;
			this.life = 0.7f;
			this.exists = true;
		}
		
		public override void update()
		{
			base.update();
			this.life -= 1f * this.timeElapsed;
			if (this.life <= 0f)
			{
				this.kill();
			}
		}
		
		
	}
}
