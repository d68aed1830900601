/*
 * The common text type: it builds a large FlxText and applies a font, size and colour. An empty
 * font falls back to Data.FontBombard.
 */
using UnityEngine;

namespace Flixel
{
	public class GameText : FlxText
	{
	
		public override void update()
		{
			base.update();
		}
		
		public virtual void Construct([System.Runtime.InteropServices.Optional, System.Runtime.InteropServices.DefaultParameterValue(0f)] float x, [System.Runtime.InteropServices.Optional, System.Runtime.InteropServices.DefaultParameterValue(0f)] float y,  [System.Runtime.InteropServices.Optional, System.Runtime.InteropServices.DefaultParameterValue(1f)] float width, [System.Runtime.InteropServices.Optional, System.Runtime.InteropServices.DefaultParameterValue("")] string text,  [System.Runtime.InteropServices.Optional, System.Runtime.InteropServices.DefaultParameterValue(24)] int size,  [System.Runtime.InteropServices.Optional, System.Runtime.InteropServices.DefaultParameterValue("left")] string alignment,  [System.Runtime.InteropServices.Optional, System.Runtime.InteropServices.DefaultParameterValue(14784002u)] uint color,  [System.Runtime.InteropServices.Optional, System.Runtime.InteropServices.DefaultParameterValue("")] string font,  [System.Runtime.InteropServices.Optional, System.Runtime.InteropServices.DefaultParameterValue(BlendModes.BlendMode.NORMAL)] BlendModes.BlendMode blend)
		{
			// The six-argument FlxText overload is called here with its last flag set to true.
			this.Construct(x, y, width, text, size, true); // SET BIG TO TRUE
			if (font != string.Empty)
			{
				base.setFormat(font, size, color, "center", 0, 0u, true);
			}
			else
			{
				base.setFormat(Data.FontBombard, size, color, "center", 0, 0u, true);
			}
			// Size and alignment are assigned after setFormat, so the alignment argument replaces
			// the "center" passed to setFormat.
			this.size = (float)size;
			this.alignment = alignment;
		}

	}
}
