/*
 * Base credit text that records normal and hover colours and sizes; the hover size is always four
 * points larger, and the text has an outline.
 */
namespace Flixel
{
	public class CreditText : GameText
	{
		
		public uint normalColor;
		
		public uint hoverColor;
		
		public int normalSize;
		
		public int hoverSize;

		public void Construct(float x = 0f, float y = 0f,  float width = 1f, string text = "", int size = 24, string alignment = "left", uint color = 14784002, string font = "")
		{
			base.Construct(x, y, width, text, size, alignment, color, font, 0);
			this.normalSize = size;
			this.hoverSize = size + 4;
			this.setBorderStyle(FlxText.OUTLINE, 2496786u, 3f, 1f);
		}
	}
}
