/*
 * Credit text for names, drawn one point larger than the requested size, with a configurable hover
 * colour.
 */
namespace Flixel
{
	public class CreditNameText : CreditText
	{

		public void Construct(float x = 0, float y = 0, float width = 1, string text = "", int size = 24, string alignment = "left",  uint color = 14784002, uint hoverColor= 15877120, string font = "")
		{
			this.Construct(x, y, width, text, size + 1, alignment, color, font);
			this.normalColor = color;
			this.hoverColor = hoverColor;
		}
		
		public override void update()
		{
			base.update();
		}
	}
}
