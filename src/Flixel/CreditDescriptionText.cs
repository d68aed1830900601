/*
 * Credit text whose hover colour is fixed and whose normal colour is the construction colour.
 */
using UnityEngine;

namespace Flixel
{
	public class CreditDescriptionText : CreditText
	{
		
		
		public void Construct(float x = 0, float y = 0, float width = 1, string text = "", int size = 24, string alignment = "left",  uint color = 16777215, string font = "")
		{
			base.Construct(x, y, width, text, size, alignment, color, font);
			this.normalColor = color;
			this.hoverColor = 16777215;
		}
	}
}
