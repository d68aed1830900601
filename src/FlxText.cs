/*
 * Wraps a TextMeshPro component as a Flixel-style text object, turning logical coordinates, sizes
 * and 0xRRGGBB colors into TextMeshPro and transform values scaled by FlxG.UPSCALE. Construct must
 * run before anything else: it registers the instance in FlxG.state.allTexts, fetches the
 * TextMeshPro and MeshRenderer (adding the renderer if missing) and applies defaults through the
 * property setters, leaving the mesh hidden until draw. The color, alpha, border color and text
 * setters cache the last value and touch the component only on change. Position setters write
 * transform.position and then derive the stored __x/__y from it, and the width, height and text
 * setters re-run x or y so the transform follows size changes.
 */
using System;
using UnityEngine;

public class FlxText : FlxMover 
{
	public bool embedded = true;
	public TMPro.TextMeshPro textField;
	public MeshRenderer mesh;
	public System.Object blend;
	/// <summary>
	/// Border style codes passed as setBorderStyle's Style argument; OUTLINE and BORDER_OUTLINE
	/// share the value 2.
	/// </summary>
	public static int BORDER_NONE = 0;
	public static int BORDER_SHADOW = 1;
	public static int BORDER_OUTLINE = 2;
	public static int OUTLINE = 2;
	public static int BORDER_OUTLINE_FAST = 3;
		
	/** Internal tracker for Text color, used to help optimize rendering @see #color */
	uint lastColor = unchecked((uint)305419896);
	/** Internal tracker for Text color, used to help optimize rendering @see #colorInt */
	float lastColorInt = 0;
	/** Internal tracker for Text color, used to help optimize rendering @see #alpha */
	float lastAlpha = 1;
	/** Internal tracker for border color, used to help optimize displaying the border. @see #borderColor */
	uint lastBorderColor = unchecked((uint)305419896);
	/** Internal tracker for the text contents. */
	string lastText = "Srrafafafafafafafafafafa";
	
	public bool adjustSizeToFrame;
	public int addHeightForResizing;
	private string key;
	/// <summary>
	/// Requested size already multiplied by 10 * UPSCALE, without the font size additions; -1 means
	/// no size has been set yet, so the size getter falls back to textField.fontSize.
	/// </summary>
	private float _size = -1;
		
	public FlxText()
	{
	}

	/// <summary>
	/// textField and mesh must be fetched before the property assignments below, since every setter
	/// dereferences textField. width is set before x so that x's centering uses the final width.
	/// </summary>
	public void Construct (float X = 0, float Y = 0, float Width = 200, string Text = "", int size = 8, bool EmbeddedFont = true) 
	{
		base.Construct (0, 0);
		FlxG.state.allTexts.Add (this);

		textField = GetComponent<TMPro.TextMeshPro>(); 
		mesh = GetComponent<MeshRenderer>() as MeshRenderer;
		
		if(mesh == null)
		{
			mesh = gameObject.AddComponent<MeshRenderer>();
		}
				
		wordWrap = true;
		borderSize = 0;
		text = Text;
		this.size = size;
		font = "FuturaLT-Book SDF";
		alignment = "left";
		allowCollisions = FlxMover.NONE;
		width = Width;
		height = 1;
		x = X;
		y = Y;
			
        // Kept hidden until the first draw call enables it.
        mesh.enabled = false;
	}

	/// <summary>
	/// Hides the mesh only if draw ran since the last stop; clearing wasUpdating lets the next draw
	/// mark it again.
	/// </summary>
	public override void onStoppedUpdating () 
	{
			if (wasUpdating)
				mesh.enabled = false;

		wasUpdating = false;
	}

	public override void draw()
	{
        // Shrinks the font one step at a time until height fits within 1.45 times the starting
        // size per line, stopping once size drops below 8. Example: size 10 with one newline gives
        // maxSize 14.5 * 2 = 29. maxSize is computed once and does not shrink with size.
        if (adjustSizeToFrame) {
			float defaultSize = size;
			float maxSize = size * 1.45f;

			if(text.IndexOf("\n") > -1) {
				maxSize *= StringExtension.charCount(text, "\n") + 1;
			}
			
			while(height > maxSize) {
				if(size < 8)
					break;
				--size;
			}
		}

		this.wasUpdating = true;
		if (!mesh.enabled)
			mesh.enabled = true;
		base.draw ();

        // Writes to the shared material, so every text using the same font material gets this
        // render queue.
        if (autoOrdering) {
            textField.fontSharedMaterial.renderQueue = FlxState.getZ;
        }
	}

    public FlxRect getCharBoundaries (int pos) {
        FlxRect rect = new FlxRect(0,0,0,0);
        return rect;
    }
	
	/// <summary>
	/// Reads value as 0xRRGGBB; the top byte is ignored and alpha is forced to 1, which also resets
	/// lastAlpha. Example: 0xFF8000 gives r = 1, g = 128/255 ≈ 0.502, b = 0.
	/// </summary>
	public uint color {
		get { return lastColor; }
		set { 
			if (lastColor != value) {
				float r = (float)((value >> 16) & 0xFF) / 255;
				float g = (float)((value >> 8) & 0xFF) / 255;
				float b = (float)((value ) & 0xFF) / 255;
				Color c = new Color();
				c.a = 1.0f;
				c.r = r;
				c.g = g;
				c.b = b;
				textField.color = c;
				lastAlpha = 1f;
			}
			lastColor = value; 
		}
	}
		
	/// <summary>
	/// Same unpacking as color, but from a float rounded by UMath.round; it keeps its own cache, so
	/// it does not update color's cached value.
	/// </summary>
	public float colorInt {
		get { return lastColorInt; }
		set { 
			if (lastColorInt != value) {
				uint _color = Convert.ToUInt32(UMath.round(value));
				float r = (float)((_color >> 16) & 0xFF) / 255;
				float g = (float)((_color >> 8) & 0xFF) / 255;
				float b = (float)((_color ) & 0xFF) / 255;
				Color c = new Color();
				c.a = 1.0f;
				c.r = r;
				c.g = g;
				c.b = b;
				textField.color = c;
				lastAlpha = 1f;
			}
			lastColorInt = value; 
		}
	}
		
	/// <summary>
	/// Changes only the alpha channel of the component's current color, leaving RGB intact.
	/// </summary>
	public float alpha {
		get { return lastAlpha; }
		set { 
			if(lastAlpha != value) {
				Color c = textField.color;
				c.a = value;
				textField.color = c;
			}
			lastAlpha = value; 
		}
	}
		
	/// <summary>
	/// Unlike color, the top byte is used as alpha (0xAARRGGBB), so a value such as 0x000000 gives
	/// a fully transparent outline, while 0xFF000000 gives opaque black.
	/// </summary>
	public uint borderColor {
        get { return lastBorderColor; }
        set {
			if(lastBorderColor != value) {
				byte alpha = (byte)((value >> 24) & 0xFF);
				byte r = (byte)((value >> 16) & 0xFF);
				byte g = (byte)((value >> 8) & 0xFF);
				byte b = (byte)((value ) & 0xFF);
				Color32 c = new Color32();
				c.a = alpha;
				c.r = r;
				c.g = g;
				c.b = b;
				textField.outlineColor = c;
			}
			lastBorderColor = value;
        }
    }
		
	/// <summary>
	/// Logical border units are ten times TextMeshPro's outlineWidth: borderSize 2 becomes
	/// outlineWidth 0.2.
	/// </summary>
	public float borderSize {
		get { return textField.outlineWidth*10; }
		set { textField.outlineWidth = value/10; }
	}

	public void setBorderStyle(int Style, uint color = 0, float Size = 1, float Quality = 1) 
	{
		borderColor = color;
		borderSize = Size;
	}

	/// <summary>
	/// Builds a drop shadow from the TextMeshPro underlay on the shared material, offset one unit
	/// along angle. Softness is written twice, and the last write (1 - strength) is the value that
	/// remains.
	/// </summary>
	public void addFilter(float distance = 4, float angle = 45, uint color = 0, float alpha = 1.0f, float blurX = 4.0f, float blurY = 4.0f, float strength = 1.0f, float outline = 0) 
	{
		distance *= FlxG.UPSCALE;

		textField.fontSharedMaterial.EnableKeyword(TMPro.ShaderUtilities.Keyword_Underlay);
		textField.fontSharedMaterial.SetFloat(TMPro.ShaderUtilities.ID_UnderlayDilate, 1f);
		textField.fontSharedMaterial.SetFloat(TMPro.ShaderUtilities.ID_UnderlaySoftness, alpha);

		float r = (float)((color >> 16) & 0xFF) / 255;
		float g = (float)((color >> 8) & 0xFF) / 255;
		float b = (float)((color ) & 0xFF) / 255;
		Color c = new Color (r,g,b);
		textField.fontSharedMaterial.SetColor(TMPro.ShaderUtilities.ID_UnderlayColor, c);

		float offsetX = lengthdir_x (1, angle);
		float offsetY = lengthdir_y (1, angle);
		textField.fontSharedMaterial.SetFloat(TMPro.ShaderUtilities.ID_UnderlayOffsetX, offsetX);
		// The Y offset is negated to match the vertical axis flip that the y setter applies.
		textField.fontSharedMaterial.SetFloat(TMPro.ShaderUtilities.ID_UnderlayOffsetY, -offsetY);
		textField.fontSharedMaterial.SetFloat (TMPro.ShaderUtilities.ID_UnderlaySoftness, 1f - strength);
		textField.fontSharedMaterial.SetFloat (TMPro.ShaderUtilities.ID_OutlineWidth, outline);
	}

	/// <summary>
	/// Like addFilter, but dilate and softness come straight from the arguments.
	/// </summary>
	public void setUnderlay(uint color = 0, float angle = 45, float dilate = 0.5f, float softness = 0.5f) {

		textField.fontSharedMaterial.EnableKeyword(TMPro.ShaderUtilities.Keyword_Underlay);
		textField.fontSharedMaterial.SetFloat(TMPro.ShaderUtilities.ID_UnderlayDilate, dilate);
		textField.fontSharedMaterial.SetFloat(TMPro.ShaderUtilities.ID_UnderlaySoftness, softness);

		float r = (float)((color >> 16) & 0xFF) / 255;
		float g = (float)((color >> 8) & 0xFF) / 255;
		float b = (float)((color ) & 0xFF) / 255;
		Color c = new Color (r,g,b);
		textField.fontSharedMaterial.SetColor(TMPro.ShaderUtilities.ID_UnderlayColor, c);

		float offsetX = lengthdir_x (1, angle);
		float offsetY = lengthdir_y (1, angle);
		textField.fontSharedMaterial.SetFloat(TMPro.ShaderUtilities.ID_UnderlayOffsetX, offsetX);
		textField.fontSharedMaterial.SetFloat(TMPro.ShaderUtilities.ID_UnderlayOffsetY, -offsetY);
	}

	/// <summary>
	/// Only the keyword is turned off; the underlay values stay on the material, so enabling the
	/// keyword again restores them.
	/// </summary>
	public void disableUnderlay() {
		textField.fontSharedMaterial.DisableKeyword(TMPro.ShaderUtilities.Keyword_Underlay);
	}
		
	public string font {
		get { return textField.font.name; }
		set {
			// Loads from Resources under _data/fonts/; Resources.Load returns null when no asset
			// matches, and that null is assigned to the component.
			TMPro.TMP_FontAsset font = Resources.Load("_data/fonts/"+value, typeof(TMPro.TMP_FontAsset)) as TMPro.TMP_FontAsset;
			textField.font = font;
		}
	}

	public virtual string text {
		get { return textField.text; }
		set { 
			// ForceMeshUpdate runs first so that preferredHeight, and therefore height, reflects
			// the new text before x and y are reapplied to reposition the transform.
			if(lastText != value) {
				textField.text = value;
				textField.ForceMeshUpdate ();
                x = x;
                y = y;
                recalculatePositionFlag = true;
			}
            lastText = value;
		}
	}
		
	public bool wordWrap {
		get { return textField.enableWordWrapping; }
		set { 
            try {
			    textField.enableWordWrapping = value;
            } catch(Exception) {
                log("ERROR: you called FlxNew.Create instead of FlxNew.createText");
                Debug.LogWarning("ERROR: you called FlxNew.Create instead of FlxNew.createText");
            }
		}
	}
		
	/// <summary>
	/// fontSize = (value + TXT.FontSizeAdd + fontSizeAdd) * 10 * UPSCALE. Example: UPSCALE 2, value
	/// 8, additions 0 gives fontSize 160, and the getter returns 8 from _size even when the
	/// additions are non-zero.
	/// </summary>
	public float size {
		get {
			if(_size > 0)
				return _size / (10f * FlxG.UPSCALE);
			return textField.fontSize / (10f * FlxG.UPSCALE); 
		}
		set {
			_size = value * 10f * FlxG.UPSCALE;
			textField.fontSize = (value + TXT.FontSizeAdd + fontSizeAdd) * 10f * FlxG.UPSCALE;
		}
	}
    public float fontSizeAdd = 0f;
		
	/// <summary>
	/// A null Font keeps the current font. Color is masked to 24 bits before being passed to color.
	/// BorderColor goes to borderColor, where a top byte of 0 means a transparent outline.
	/// </summary>
	public FlxText setFormat(string Font, float Size = 8, uint Color = 0xffffff, string Alignment = "center", int BorderStyle = 0, uint BorderColor = 0, bool Embedded = true) {
		if(Font != null) font = Font;
		size = Size;
		Color &= 0xffffff;
		color = Color;
		alignment = Alignment;
		borderColor = BorderColor;
		return this;
	}

	public FlxText SetFormatProperties(float letterSpacing, bool isBold) {
		textField.characterSpacing = letterSpacing;
		bold = isBold;
		return this;
	}

	/// <summary>
	/// This and the three style properties below set or clear a single FontStyles bit and leave the
	/// other style bits unchanged.
	/// </summary>
	public bool bold {
		get { return (textField.fontStyle & TMPro.FontStyles.Bold) == TMPro.FontStyles.Bold; }
		set {
			if(value) {
				if((textField.fontStyle & TMPro.FontStyles.Bold) != TMPro.FontStyles.Bold) textField.fontStyle |= TMPro.FontStyles.Bold;
			} else {
				if((textField.fontStyle & TMPro.FontStyles.Bold) == TMPro.FontStyles.Bold) textField.fontStyle &= ~TMPro.FontStyles.Bold;
			}
		}
	}

	public bool strikethrough {
		get { return (textField.fontStyle & TMPro.FontStyles.Strikethrough) == TMPro.FontStyles.Strikethrough; }
		set {
			if(value) {
				if((textField.fontStyle & TMPro.FontStyles.Strikethrough) != TMPro.FontStyles.Strikethrough) textField.fontStyle |= TMPro.FontStyles.Strikethrough;
			} else {
				if((textField.fontStyle & TMPro.FontStyles.Strikethrough) == TMPro.FontStyles.Strikethrough) textField.fontStyle &= ~TMPro.FontStyles.Strikethrough;
			}
		}
	}
		
	public bool italic {
		get { return (textField.fontStyle & TMPro.FontStyles.Italic) == TMPro.FontStyles.Italic; }
		set {
			if(value) {
				if((textField.fontStyle & TMPro.FontStyles.Italic) != TMPro.FontStyles.Italic) textField.fontStyle |= TMPro.FontStyles.Italic;
			} else {
				if((textField.fontStyle & TMPro.FontStyles.Italic) == TMPro.FontStyles.Italic) textField.fontStyle &= ~TMPro.FontStyles.Italic;
			}	
		}
	}
		
	public bool underline {
		get { return (textField.fontStyle & TMPro.FontStyles.Underline) == TMPro.FontStyles.Underline; }
		set {
			if(value) {
				if((textField.fontStyle & TMPro.FontStyles.Underline) != TMPro.FontStyles.Underline) textField.fontStyle |= TMPro.FontStyles.Underline;
			} else {
				if((textField.fontStyle & TMPro.FontStyles.Underline) == TMPro.FontStyles.Underline) textField.fontStyle &= ~TMPro.FontStyles.Underline;
			}	
		}
	}
		
	public string alignment {
		get { 
			// Only Left, Right and Center map back to lowercase names; any other option, including
			// the Justified value set by "justified", returns the enum name, so it falls into the
			// default branches of renderedLeftX and renderedRightX.
			switch(textField.alignment) {
			case TMPro.TextAlignmentOptions.Left: return "left";
			case TMPro.TextAlignmentOptions.Right: return "right";
			case TMPro.TextAlignmentOptions.Center: return "center";
			default: return textField.alignment.ToString(); 
			}
		}
		set { 
			switch(value) {
				case "left": textField.alignment = TMPro.TextAlignmentOptions.Left; break;
				case "right": textField.alignment = TMPro.TextAlignmentOptions.Right; break;
				case "center": textField.alignment = TMPro.TextAlignmentOptions.Center; break;
				case "justified": textField.alignment = TMPro.TextAlignmentOptions.Justified; break;
				// An unknown name leaves the current alignment unchanged.
				default: Debug.LogWarning(value+" font alignment doesn't exist."); break;
			}
		}
	}
		
	/// <summary>
	/// The transform holds the box center: value + width/2 + pivotX - offsetX + the scroll offset,
	/// multiplied by UPSCALE (newX + diffX equals newX * UPSCALE). Example with UPSCALE 2, value
	/// 10, width 200 and all other terms 0: newX is 110, the position is 220, and __x = 220 - 100 -
	/// 110 = 10.
	/// </summary>
	public override float x {
		get { return __x; }
		set { 
			FlxCamera camera = FlxG.camera;
			float _shakeX = FlxG.camera._fxShakeOffsetX;
			if(!scrollsWithCamera)
				_shakeX *= -1;
				_shakeX = 0;
			float cameraX = (camera.scrollX+_shakeX);
			float scrollXOffset = 0;
			scrollXOffset +=  -(cameraX*scrollFactorX);
 
			float newX = (value+(width*0.5f)+pivotX-offsetX + scrollXOffset);
			float diffX = (newX * FlxG.UPSCALE) - newX;

			transform.position = new Vector3 (newX + diffX, transform.position.y, transform.position.z);
			__x = transform.position.x - width/2 - pivotX + offsetX - scrollXOffset - diffX;
		}
	}
		
	/// <summary>
	/// The constant 580 flips logical y, which grows downward, into Unity's upward y, and the
	/// scroll offset is scaled by UPSCALE. Example with UPSCALE 1, value 100, height 30 and all
	/// other terms 0: newY = floor(580 - 115) = 465, and __y = floor(580 - 465 - 15) = 100.
	/// </summary>
	public override float y {
		get { return __y; }
		set { 
			FlxCamera camera = FlxG.camera;
			float _shakeY = FlxG.camera._fxShakeOffsetY;
			if(!scrollsWithCamera)
				_shakeY *= -1;
			_shakeY = 0;
			float cameraY = (camera.scrollY+_shakeY);
			float scrollYOffset = 0;
			scrollYOffset += -(cameraY*scrollFactorY);
 
			float newY = UMath.floor(580f - (value - offsetY + pivotY + height/2));
			float diffY = (newY * FlxG.UPSCALE) - newY;
 
			transform.position = new Vector3 (transform.position.x, newY + diffY + (scrollYOffset*FlxG.UPSCALE), transform.position.z);
			__y = UMath.floor((580 - transform.position.y - height/2)+(offsetY - pivotY)+(scrollYOffset*FlxG.UPSCALE)) + diffY;
		}
	}
		

	/// <summary>
	/// _x and _y are center coordinates, converted to and from the top-left x and y using half of
	/// width or height.
	/// </summary>
	public override float _x {
		get { return x + width/2; }
		set {  x = value - width/2; }
	}
				
	public override float _y {
		get { return y + height/2; }
		set {  y = value - height/2; }
	}

	/// <summary>
	/// Left edge of the visible glyphs, which depends on alignment. Example: centered, with _x 110
	/// and textWidth 50, this gives 85. The left and right setters also raise
	/// recalculateXPositionFlag.
	/// </summary>
	public float renderedLeftX {
		get {
			switch(alignment) {
			case "center": return _x - textWidth * 0.5f;
			case "left": return x;
			case "right": return x + width - textWidth;
			default: log("NO CORRECT ALIGNMENT WHEN CALCULATING REAL X"); return x;
			}
		}
		set { 
			switch(alignment) {
			case "center": _x = value + textWidth * 0.5f; break;
			case "left": x = value; recalculateXPositionFlag = true; break;
			case "right": x = value - width + textWidth; recalculateXPositionFlag = true; break;
			default: log("NO CORRECT ALIGNMENT WHEN CALCULATING REAL X"); x = value; break;
			}
		}
	}

	public float renderedRightX {
		get {
			switch(alignment) {
			case "center": return _x + textWidth * 0.5f;
			case "left": return x + textWidth;
			case "right": return x + width;
			default: log("NO CORRECT ALIGNMENT WHEN CALCULATING REAL X"); return x;
			}
		}
		set { 
			switch(alignment) {
			case "center": _x = value - textWidth * 0.5f; break;
			case "left": x = value - textWidth; break;
			case "right": x = value - width; break;
			default: log("NO CORRECT ALIGNMENT WHEN CALCULATING REAL X"); x = value; break;
			}
		}
	}

	float _width;
	public override float width {
		get { return _width / FlxG.UPSCALE; }
		set { 
			// Scaled to raw units and bumped to an even integer part: 201 becomes 202 because
			// floor(201 % 2) is 1, while 200.5 stays 200.5.
			value *= FlxG.UPSCALE;
			value += UMath.floor(value % 2);
			textField.textContainer.width = value;
			_width = value;
			x = x; //force x update
            recalculateXPositionFlag = true;
		} 
	}
				
	public override float height {
		get { 
			// Derived from preferredHeight plus 4, not from the container height the setter
			// writes. The setter takes raw, unscaled units.
			return textField.preferredHeight / FlxG.UPSCALE + 4f; }
		set {
			textField.textContainer.height = value;
			y = y; //force y update
		} 
	}

	public float realTextHeight {
		get {
			// Works in raw TextMeshPro units, unlike height; it takes the larger of the mesh's top
			// bound and the container height.
			return UMath.max (textField.bounds.max.y, textField.textContainer.height);
		}
	}

	public float textHeight {
		get { return height; }
	}

	public float textWidth {
		// Preferred text width in logical units, rounded up.
		get { return UMath.ceil(textField.GetPreferredValues().x / FlxG.UPSCALE); }
	}

	public float frameHeight {
		get { return height; }
		set { height = value; }
	}
	
	public float frameWidth {
		get { return width; }
		set { width = value; }
	}
	
	/// <summary>
	/// Tests against the glyph box starting at renderedLeftX and y, of size textWidth by
	/// textHeight, grown on each side by half the extra scale. Example: scaleX 2 and textWidth 50
	/// add 25 on each side. Boundaries are exclusive.
	/// </summary>
	public bool overlapsTextPrecisely(Point point, bool InScreenSpace = false, FlxCamera camera = null, bool ignoreScale = false) 
	{
		float checkX = renderedLeftX;
		if (!InScreenSpace) {
			return ((point.x > checkX - 0.5f*textWidth*(scaleX - 1f)) && (point.x < checkX + textWidth + 0.5f*textWidth*(scaleX - 1f)) && (point.y > y - 0.5f*textHeight*(scaleY - 1f)) &&
					(point.y < y + textHeight + 0.5f*textHeight*(scaleY - 1f)));
		}

		if (camera == null) {
			camera = FlxG.camera;
		}
		// In screen space the point is shifted by the camera scroll and compared with the position
		// that getScreenXY writes into the shared _point field.
		float tempX = point.x - camera.scrollX;
		float tempY = point.y - camera.scrollY;
		getScreenXY(_point, camera);

		return ((tempX > _point.x - 0.5f*textWidth*(scaleX - 1)) && (tempX < _point.x + textWidth + 0.5f*textWidth*(scaleX - 1)) && (tempY > _point.y - 0.5f*textHeight*(scaleY - 1)) &&
				(tempY < _point.y + textHeight + 0.5f*textHeight*(scaleY - 1)));
	}
}
