/*
 * Sprite component on top of FlxMover that keeps a Unity SpriteRenderer and its own width, height,
 * origin and x/y in step. Sprites are built either by code through Construct or, when placed in a
 * scene, by Start, which reads the transform and registers the sprite with FlxG.state. The graphic
 * loaders all swap the renderer's sprite, recompute width, height and origin, and then put the
 * position back. Each update advances the animation controller and the proximity cooldown before
 * running the mover's own update. Colour, alpha, flip and blend mode are read from and written to
 * the renderer, with blending supplied by a BlendModeEffect added on first use.
 */
using AdvancedInspector;
using BlendModes;
using UnityEngine;
using System.Linq;
using System.Collections.Generic;
using System;

[AdvancedInspector]
[RequireComponent (typeof(SpriteRenderer))]
public class FlxSprite : FlxMover
{
	public enum DRAW_ORDER
	{
		FRONT,
		BACK,
	}

	Color _color;
	/// <summary>
	/// Position given to Construct; the graphic loaders and makeGraphic move the sprite back here
	/// after resizing it.
	/// </summary>
	float realStartX, realStartY;
	public Action onClicked;
	public FlxSprite damageOverlay;
	public bool interacts = true;
	public bool isSoldier = false;

	/// <summary>
	/// 0 means idle and 1 means pressed over the sprite; checkIsClicked needs a press and a release
	/// over the sprite to fire onClicked.
	/// </summary>
	int clickState = 0;
	/// <summary>
	/// Number of sprites passed to addToSceneSprite so far, used to give each one its own z offset.
	/// </summary>
	int childCount;

	[Group("Animations")]
	[Inspect]
	public FlxAnimationController animation;

	[Inspect]
	[Group("Animations")]
	public int frames;

	[Group("Animations")]
	[Inspect]
	public Sprite[] framesData;

	[Inspect]
	[Group("Animations")]
	public bool isAnimated;
	bool blendModeSet;
	BlendModeEffect blendComponent;
	public float protectFromNearShootingTimer = 0;

	[Group("Animations")]
	[Inspect]
	public string Graphic = string.Empty;
	/// <summary>
	/// Last RGB value given to the color setter. The getter returns this value, not the renderer's
	/// colour.
	/// </summary>
	private uint lastColor = 0xffffff;

	public float killPoints = 1f;
	public bool isBulletEnemy;

	public bool isLaser;
	public bool isPlayer;

	[Inspect]
	[Group("Health")]
	public float startHealth;

	public float _onHitX, _onHitY;

	public bool draggable;
	public bool dragSelected;

	public bool isEnemy;
	public bool wrapBroke;
	public bool pushPlayerOnHit = true;
	public float propelerReduceMulti = 1f;

	protected FlxSprite shadow;

	public static bool canDrag = true;
	public bool copyBitmapData = false;

	/// <summary>
	/// @param	X			The initial X position of the sprite.
	/// @param	Y			The initial Y position of the sprite.
	/// @param	SimpleGraphic	The graphic you want to display (OPTIONAL - for simple stuff only, do NOT use for animated images!).
	/// </summary>

	public FlxSprite Construct(float _x = 0, float _y = 0, Sprite SimpleGraphic = null, bool createSimpleGraphicsAtConstruct = false)
	{
		// The base is built at 0,0, and x and y are set only after the graphic loads, because the
		// reset inside setSprite uses the old realStartX/realStartY. The start values are recorded
		// last.
		base.Construct(0, 0);
		_constructed = true;

		animation = new FlxAnimationController(this);

		isFlxSprite = true;

		if(SimpleGraphic != null)
		{
			loadGraphic(SimpleGraphic);
		}

		x = _x;
		y = _y;

		realStartX = _x;
		realStartY = _y;
		return this;
	}

	public virtual void Start()
	{
		// Runs only for sprites that Construct has not set up, such as sprites placed in a scene.
		// Size is read from the renderer bounds and divided by scale.
		if(!_constructed)
		{
			_constructed = true;

			__x = transform.position.x;
			__y = transform.position.y;

			Construct(__x, __y);


			width = renderer.sprite.texture.width;
			height = renderer.sprite.texture.height;

			width = renderer.bounds.size.x / scaleX;
			height = renderer.bounds.size.y / scaleY;

			updateOrigin();

			frame = renderer.sprite;

			FlxG.state.add(this);

			// Mirrors the transform's y against FlxG.nativeHeight, then moves both axes back by
			// the extra half-size that scaling adds and by the pivot. This uses the scale values
			// in place before localScale is copied below.
			y = FlxG.nativeHeight - y - (scaleY * 0.5f  * height - height * 0.5f) - pivotY;
			x = x - (scaleX * 0.5f  * width - width * 0.5f) - pivotX;

			scaleX = transform.localScale.x;
			scaleY = transform.localScale.y;

			autoOrdering = false;
		}
	}

	protected void checkIsClicked()
	{
		// A release counts only if the mouse moved under 5 units since the press. For example, a
		// drag of 12 units ends with no callback, and a release anywhere off the sprite clears the
		// pending press.
		if(onClicked != null && FlxG.mouse.justPressed)
		{
			if(overlapsPoint(FlxG.mouse.getWorldPosition()))
			{
				if(clickState == 0)
				{
					clickState = 1;
				}
			}
			else
			{
				clickState = 0;
			}
		}
		else if(onClicked != null && FlxG.mouse.justReleased && FlxG.mouse.distanceTraveledSinceLastClick < 5)
		{
			if(overlapsPoint(FlxG.mouse.getWorldPosition()))
			{
				if(clickState == 1)
				{
					clickState = 0;
					onClicked();
				}		
			}
			else
			{
				clickState = 0;
			}
		}
		else if(!FlxG.mouse.pressed)
		{
			clickState = 0;
		}
	}

	public virtual void damageOverlayTurnON()
	{
	}

	public override void update()
	{
		if (animation != null)
		{
			animation.update();
		}

		// Counts down the proximity lockout that increaseProximityWithPlayerTimer sets.
		teltaVanUpdate();

		base.update();
	}

	public override void draw()
	{
		base.draw();
	}

	/**
	 * @param Frame	The frame number you want to display (index in tilesheet).
	 */

	[Inspect]
	[Group("Animations")]
	public Sprite frame
	{
		get
		{
			return renderer.sprite;
		}
		set
		{
			renderer.sprite = value;
		}
	}

	public void addToSceneSprite(FlxSprite sprite, DRAW_ORDER isFront)
	{
		// The offset grows with every call. With z 10, a first FRONT child gets 9 and a second
		// BACK child gets 12, so siblings never share a z.
		childCount++;

		if(isFront == DRAW_ORDER.FRONT)
		{
			sprite.z = z - childCount;
		}
		else
		{
			sprite.z = z + childCount;
		}

		// Automatic ordering is turned off so the z set here is kept.
		sprite.autoOrdering = false;
		FlxG.state.add(sprite);
	}

	public virtual FlxSprite loadGraphic(Sprite Graphic, bool isAnimated = false, bool Reverse = false, int Width = 0, int Height = 0)
	{
		if(Graphic == null)
		{
			Debug.LogWarning("hmmm");
		}

		return setSprite(Graphic);
	}

	/// <summary>
	/// Always sets isAnimated to true, whatever the parameter says. A null array only logs a
	/// warning and the method keeps going. Width and height come from the first frame's bounds
	/// divided by the current scale.
	/// </summary>
	public virtual FlxSprite loadGraphic(Sprite[] sprites, bool isAnimated = false, bool Reverse = false, int Width = 0, int Height = 0)
	{
		if(sprites == null)
		{
			Debug.LogWarning("hmmm");
		}

		this.isAnimated = true;

		if(renderer != null)
		{
			frame = null;
			framesData = null;

			framesData = sprites;
			frames = framesData.Length;
			frame = framesData[0];
			width = frame.bounds.size.x / scaleX;
			height = frame.bounds.size.y / scaleY;
			updateOrigin();
		}

		x = realStartX;
		y = realStartY;
		return this;
	}

	public FlxSprite setSprite(Sprite Graphic, bool resetPosition = true)
	{
		// _x and _y are saved before the swap and written back after it, so the size and origin
		// updates leave the stored position unchanged. Unlike the array overload, the size here is
		// the raw bounds and is not divided by scale.
		float posX = _x;
		float posY = _y;

		if(renderer != null)
		{
			renderer.sprite = Graphic;

			width = renderer.bounds.size.x;
			height = renderer.bounds.size.y;
			frame = renderer.sprite;
			updateOrigin();

			_x = posX;
			_y = posY;
		}

		if(resetPosition)
		{
			x = realStartX;
			y = realStartY;
		}

		return this;
	}

	public void resumeAnimation()
	{
		animation.resume();
	}

	public void pauseAnimation()
	{
		animation.pause();
	}

	public FlxSprite makeGraphicFaked(float Width, float Height)
	{
		return this;
	}

	/// <summary>
	/// Czyni Sprite o okreslonej szerokosmi i wysokosci.
	/// </summary>
	/// <returns>The graphic.</returns>
	/// <param name="Width">Width.</param>
	/// <param name="Height">Height.</param>
	/// <param name="color">Color.</param>
	public FlxSprite makeGraphic(float Width, float Height, uint color = 0xffffffff)
	{
		// Size is multiplied by FlxG.UPSCALE and floored before the texture is made, so width and
		// height hold the upscaled pixel size.
		Width = UMath.floor(Width * FlxG.UPSCALE);
		Height = UMath.floor(Height * FlxG.UPSCALE);

		Texture2D texture = new Texture2D((int)Width, (int)Height);

		texture.filterMode = FilterMode.Point;
		texture.wrapMode = TextureWrapMode.Clamp;

		// The colour is ARGB. For 0x80FF0000, alpha is 128/255, about 0.5, red is 1, and green and
		// blue are 0.
		float alpha = (float)(color >> 24 & 0xff)/0xff;
		float red = (float)(color >> 16 & 0xFF) / 0xff;
		float green = (float)(color >> 8 & 0xFF) / 0xff;
		float blue = (float)(color & 0xFF) / 0xff;
		Color c = new Color(red, green, blue, alpha);

		Color[] colors = new Color[texture.width * texture.height];
		colors = Enumerable.Repeat(c, texture.width * texture.height).ToArray();

		texture.SetPixels(colors);
		texture.name = color.ToString() + " w" + Width.ToString() + " h" + Height.ToString(); //for debug only!
		texture.Apply();
		

		float pivotNormX = 0.5f;
		float pivotNormY = 0.5f;
		
		// Keeps the old pivot's relative place by dividing the current sprite's pivot by the
		// current width and height. It falls back to the centre when the size is zero.
		if(width > 0)
		{
			pivotNormX = renderer.sprite.pivot.x / width;
		}
		
		if(height > 0)
		{
			pivotNormY = renderer.sprite.pivot.y / height;
		}

		SpriteRenderer spriteRenderer = this.renderer;

		string name = string.Empty;

		if(spriteRenderer.sprite != null)
		{
			name = spriteRenderer.sprite.name;
		}

		// One pixel per unit, so the sprite's world size equals its pixel size. The old sprite's
		// name is carried over.
		spriteRenderer.sprite = Sprite.Create(texture, new Rect(0f, 0f, Width, Height), new Vector2(pivotNormX , pivotNormY), 1f);
		spriteRenderer.sprite.name = name;
		spriteRenderer.material.mainTexture = texture;
		width = Width;
		height = Height;
		updateOrigin();
		
		x = realStartX;
		y = realStartY;

		return this;
	}

	/// <summary>
	/// Teksture nie wraca do orginalu OTL
	/// </summary>
	public void cutHole(int x, int y, int holeWidth = 100, int holeHeight = 100)
	{
		// Both hole coordinates are moved 200 pixels before testing.
		x += 200;
		y += 200;

		// The top byte is 0, so hole pixels get alpha 0 and become fully transparent. The texture
		// is changed in place, and every sprite that uses it shows the hole.
		uint color = 0x00ff0000;

		float alpha = (float)(color >> 24 & 0xff)/0xff;
		float red = (float)(color >> 16 & 0xFF) / 0xff;
		float green = (float)(color >> 8 & 0xFF) / 0xff;
		float blue = (float)(color & 0xFF) / 0xff;

		Texture2D texture = renderer.sprite.texture;
		Color c = new Color(red, green, blue, alpha);
		int index = 0;
		Color[] colors = new Color[texture.width * texture.height];

		// Rows form the outer loop, in the order SetPixels expects.
		for(int j = 0; j < texture.height; j++)
		{
			for(int i = 0; i < texture.width; i++)
			{
				// The bounds are inclusive on both ends, so a 100 by 100 hole covers 101 by 101
				// pixels.
				if(i >= x && i <= x + holeWidth && j >= y && j <= y + holeHeight)
				{
					colors[index] = c;
				}
				else
				{
					colors[index] = texture.GetPixel(i, j);
				}
				index++;
			}
		}

		texture.SetPixels(colors);
		// Passing true to Apply also refreshes the mipmaps.
		texture.Apply(true);
	}

	public Texture2D CopyTexture2D(Texture2D copiedTexture)
	{
		Texture2D newTexture = Instantiate(copiedTexture) as Texture2D;
		
		return newTexture;
	}

	public FlxSprite setTexture(Texture2D texture)
	{
		float pivotNormX = 0.5f;
		float pivotNormY = 0.5f;
		
		float newWidth = (float)texture.width;
		float newHeight = (float)texture.height;
		
		// The old pivot is divided by the new texture's size. With no current sprite, the pivot
		// stays at the centre.
		if(newWidth > 0 && renderer.sprite != null)
		{
			pivotNormX = renderer.sprite.pivot.x / newWidth;
		}
		
		if(newHeight > 0 && renderer.sprite != null)
		{
			pivotNormY = renderer.sprite.pivot.y / newHeight;
		}

		SpriteRenderer spriteRenderer = this.renderer;
		string name = string.Empty;
		
		if(spriteRenderer.sprite != null)
		{
			name = spriteRenderer.sprite.name;
		}

		spriteRenderer.sprite = Sprite.Create(texture, new Rect(0f, 0f, newWidth, newHeight), new Vector2(pivotNormX , pivotNormY), 1f);
		spriteRenderer.sprite.name = name;
		spriteRenderer.material.mainTexture = texture;

		width = newWidth;
		height = newHeight;
		updateOrigin();

		// Unlike makeGraphic, this moves the sprite to 0,0 and not to its start position.
		x = 0;
		y = 0;

		return this;	
	}

	/// <summary>
	/// Czyni gfx taki sam jak w przekazanym sprite.s
	/// </summary>
	/// <returns>The from sprite.</returns>
	/// <param name="sprite">Sprite.</param>
	public FlxSprite loadfromSprite(FlxSprite sprite)
	{
		frame = null;
		framesData = null;

		frames = sprite.frames;
		// The frames array is shared with the source sprite, not copied. Flip state and size are
		// copied as well, and the sprite is moved to 0,0.
		framesData = sprite.framesData;

		Sprite tempSprite = sprite.frame;
		renderer.sprite = tempSprite;
		frame = tempSprite;

		flipped = sprite.flipped;
		width = sprite.width;
		height = sprite.height;
		updateOrigin();

		x = 0;
		y = 0;

		return this;	
	}

	public Sprite getSpriteCopy(Sprite sprite)
	{
		float pivotNormX = 0.5f;
		float pivotNormY = 0.5f;
		
		float newWidth = (float)sprite.texture.width;
		float newHeight = (float)sprite.texture.height;
		
		if(newWidth > 0)
		{
			pivotNormX = sprite.pivot.x / newWidth;
		}
		
		if(newHeight > 0)
		{
			pivotNormY = sprite.pivot.y / newHeight;
		}
		
		// Builds a new Sprite over the same texture at one pixel per unit. It also becomes this
		// sprite's frame, and the sprite is resized and moved to 0,0.
		frame = Sprite.Create(sprite.texture, new Rect(0f, 0f, newWidth, newHeight), new Vector2(pivotNormX , pivotNormY), 1f);
		
		width = newWidth;
		height = newHeight;
		updateOrigin();
		x = 0;
		y = 0;

		return frame;	
	}

	[Group("Animations")]
	[Inspect]
	public float frameWidth
	{
		get
		{
			return width;
		}
		set
		{
			width = value;
		}
	}

	[Group("Animations")]
	[Inspect]
	public float frameHeight
	{
		get
		{
			return height;
		}
		set
		{
			height = value;
		}
	}

	/// <summary>
	/// Same flag as flipped: both read and write the renderer's flipX.
	/// </summary>
	public bool facing
	{
		get
		{
			return renderer.flipX;
		}
		set
		{
			renderer.flipX = value;
		}
	}

	public bool flipped
	{
		get
		{
			return renderer.flipX;
		}
		set
		{
			renderer.flipX = value;
		}
	}

	public float alpha
	{
		get
		{
			return renderer.color.a;
		}
		set
		{
			// The value is clamped to 0..1, and the renderer colour is written only when alpha
			// actually changes.
			if(value > 1)
			{
				value = 1;
			}

			if(value < 0)
			{
				value = 0;
			}

			if(renderer.color.a != value)
			{
				Color c = renderer.color;
				c.a = (float)value;
				renderer.color = c;
			}
		}
	}

	[Inspect]
	public uint color
	{
		get
		{
			return lastColor;
		}
		set
		{
			// Only RGB is taken from the value, and alpha stays as it is. lastColor is stored even
			// when nothing changes.
			if(lastColor != value)
			{
				float r = ((value >> 16) & 0xFF) / 255f;
				float g = ((value >> 8) & 0xFF) / 255f;
				float b = (value & 0xFF) / 255f;
				
				Color c = renderer.color;
				c.r = r;
				c.g = g;
				c.b = b;
				renderer.color = c;
			}

			lastColor = value;
		}
	}

	[Inspect]
	public BlendMode blend
	{
		get
		{
			if (blendComponent == null)
			{
				return BlendMode.Normal;
			}
			else
			{
				return blendComponent.BlendMode;
			}
		}
		set
		{
			// Setting Normal is ignored, so a sprite keeps its last non-Normal mode. blendModeSet
			// limits the component lookup and creation to the first non-Normal call.
			if (value != BlendModes.BlendMode.Normal)
			{
				if (!blendModeSet)
				{
					blendModeSet = true;
					blendComponent = GetComponent<BlendModeEffect>();
					if (blendComponent == null)
					{
						blendComponent = gameObject.AddComponent<BlendModeEffect>();
					}
				}
				if (blendComponent != null)
				{
					blendComponent.BlendMode = value;
				}
			}
		}
	}

	/// <summary>
	/// Trzyma sprita na ekranie.
	/// </summary>
	public void moveToScreenAtSameAngle(int distFromScreen = 20, int precision = 4)
	{
		// When off screen, the sprite is moved along the angle towards the room's middle. The
		// starting distance is how far keepInStage would clamp it, and the distance then grows by
		// precision until the sprite is on screen. For example, a clamp distance of 30 with
		// precision 4 tries 30, then 34, then 38.
		if(!simpleOnScreen(false, distFromScreen))
		{
			float originX = _x;
			float originY = _y;
			
			
			float angle = angleTowardsMiddleOfRoom();
			
			keepInStage(0, 0, 0, 0);
			
			float distToIncrease = PH.distance(originX, originY, _x, _y);
			
			_x = originX + PH.lengthdir_x(distToIncrease, angle);
			_y = originY + PH.lengthdir_y(distToIncrease, angle);
			
			while(!simpleOnScreen(false, distFromScreen))
			{
				distToIncrease += precision;
				
				_x = originX + PH.lengthdir_x(distToIncrease, angle);
				_y = originY + PH.lengthdir_y(distToIncrease, angle);
				
			}
		}
	}

	public Point getTopLeftPoint(Point pForStoring = null, float size = 1, float scaleX = 1, float scaleY = 1)
	{
		// Each corner is shrunk towards the origin by size and scale, then rotated about
		// x+originX, y+originY by angle. With size, scaleX and scaleY all 1, the shrink terms are
		// 0 and the unrotated top-left is simply x, y.
		return PH.rotatePoint(x + (1 - size  * scaleX) * width / 2f + originX / (width / 2f) * (1 - scaleX) * width / 2f, y + (1 - size  * scaleY) * height / 2f + originY / (height / 2f) * (1 - scaleY) * height / 2f, x + originX, y + originY, angle, pForStoring);
	}

	public Point getBottomLeftPoint(Point pForStoring = null, float size = 1, float scaleX = 1, float scaleY = 1)
	{
		return PH.rotatePoint(x + (1 - size  * scaleX) * width / 2f + originX / (width / 2f) * (1 - scaleX) * width / 2f, y + height - (1 - size  * scaleY) * height / 2f - (height - originY) / (height / 2f) * (1 - scaleY) * height / 2f, x + originX, y + originY, angle, pForStoring);
	}

	public Point getTopRightPoint(Point pForStoring = null, float size = 1, float scaleX = 1, float scaleY = 1)
	{
		return PH.rotatePoint(x + width - (1 - size  * scaleX) * width / 2f - (width - originX) / (width / 2f) * (1 - scaleX) * width / 2f, y + (1 - size  * scaleY) * height / 2f + originY / (height / 2f) * (1 - scaleY) * height / 2f, x + originX, y + originY, angle, pForStoring);
	}

	public Point getBottomRightPoint(Point pForStoring = null, float size = 1, float scaleX = 1, float scaleY = 1)
	{
		return PH.rotatePoint(x + width - (1 - size  * scaleX) * width / 2f - (width - originX) / (width / 2f) * (1 - scaleX) * width / 2f, y + height - (1 - size  * scaleY) * height / 2f - (height - originY) / (height / 2f) * (1 - scaleY) * height / 2f, x + originX, y + originY, angle, pForStoring);
	}

	public Point getPointBetweenPoints(Point p1, Point p2)
	{
		float dist = PH.distance(p1.x, p1.y, p2.x, p2.y);
		float ang = PH.angleTowards(p1.x, p1.y, p2.x, p2.y);

		// Dividing the distance by two gives the midpoint, measured from p1. The result comes from
		// a pool, so it is reused after the next pool reset.
		return Point.recycle(p1.x + PH.lengthdir_x(dist/2, ang), p1.y + PH.lengthdir_y(dist/2, ang), 0, 0);
	}


	//Distance = 0 dopuki nie jestes poza game border
	public virtual void killOffscreen(int dist = 0)
	{
		// dist widens the on-screen test area around the screen.
		if(!onScreen(null, dist))
		{
			kill();
		}
	}

	protected void dragWithMouse()
	{
		if(draggable)
		{
			// The frame the press lands does not move the sprite. On later held frames, the
			// sprite's position is set to the mouse coordinates, and canDrag is not checked.
			if(FlxG.mouse.justPressed && overlapsPoint(FlxG.mouse.getWorldPosition()))
			{
				dragSelected = true;
			}
			else if(FlxG.mouse.pressed && dragSelected)
			{
				_x = FlxG.mouse.x;
				_y = FlxG.mouse.y;
			}

			if(FlxG.mouse.justReleased)
			{
				dragSelected = false;
			}
		}
	}

	public void scaleToSize(float sizeX, float sizeY)
	{
		// Scale is measured against the unscaled size. A width of 50 sized to 100 gives scaleX 2.
		scaleX = sizeX / width;
		scaleY = sizeY / height;
	}

	/// <summary>
	/// Sprawdza czy jestes wewnatrz gamesize - dist
	/// </summary>
	/// <returns><c>true</c>, if in room was ised, <c>false</c> otherwise.</returns>
	/// <param name="dist">Dist.</param>
	protected bool inRoom(int dist = 40)
	{
		// Tests _x/_y against roomSize, shrunk by dist on every side.
		if(_x < dist || _y < dist || _x > roomSize.x - dist || _y > roomSize.y - dist)
		{
			return false;
		}

		return true;
	}

	/// <summary>
	/// Overlap na transform bez kata
	/// </summary>
	/// <returns><c>true</c>, if point was overlapsed, <c>false</c> otherwise.</returns>
	/// <param name="point">Point.</param>
	/// <param name="InScreenSpace">If set to <c>true</c> in screen space.</param>
	/// <param name="camera">Camera.</param>
	public override bool overlapsPoint(Point point, bool InScreenSpace = false, FlxCamera camera = null, bool ignoreScale = false)
	{
		// At scale 1, or when ignoreScale is set, the base test is used. Otherwise the unscaled
		// box is grown evenly about its centre. With width 100 and scaleX 2, x passes between x-50
		// and x+150.
		if(ignoreScale || (equal(scaleX, 1, 0.0001f) && equal(scaleY, 1, 0.0001f)))
		{
			return base.overlapsPoint(point, InScreenSpace, camera);
		}
		else if(!InScreenSpace)
		{
			return (point.x > x - 0.5f * width * (scaleX - 1)) && (point.x < x + width + 0.5f * width* (scaleX - 1)) && (point.y > y - 0.5f * height * (scaleY - 1)) && (point.y < y + height + 0.5f * height* (scaleY - 1));
		}
		else
		{
			if(camera == null)
				camera = FlxG.camera;
			
			// In screen space, the camera scroll is taken off the point and the sprite's screen
			// position is written into _point before the same widened test.
			float _tempX = point.x - camera.scrollX;
			float _tempY = point.y - camera.scrollY;
			
			getScreenXY(_point, camera);
			
			return (_tempX > _point.x - 0.5f * width * (scaleX - 1)) && (_tempX < _point.x + width + 0.5f * width * (scaleX - 1)) && (_tempY > _point.y - 0.5f * height * (scaleY - 1)) && (_tempY < _point.y + height + 0.5f * height * (scaleY - 1));
		}
	}

	public bool overlapsNearestInGroup(List<FlxSprite> buttons)
	{
		float lowestDist = UMath.Infinity;
		// If this sprite is not in the list, its distance counts as 10000. Ties return true, and
		// an empty list also returns true, because 10000 <= Infinity.
		float thisDist = 10000;

		for(int i = 0; i < buttons.Count; i++)
		{
			FlxSprite t = buttons[i];
			float dist = t.distanceTo(FlxG.mouse.x, FlxG.mouse.y);

			if(dist < lowestDist)
			{
				lowestDist = dist;
			}

			if(t == this)
			{
				thisDist = dist;
			}
		}

		return thisDist <= lowestDist;
	}

	protected void addShadow()
	{
		// Creates a separate sprite that copies this graphic, with RGB set to 0 and alpha 0.2. It
		// is stored in shadow but not added to the state here.
		shadow = FlxNew.Create<FlxSprite>();
		shadow.Construct();
		shadow.loadfromSprite(this);
		shadow.color = 0;
		shadow.blend = BlendMode.Normal;
		shadow.alpha = 0.2f;
	}

	protected float proximityTimer;
	protected float forbiddenProximityTimer;

	public bool increaseProximityWithPlayerTimer()
	{
		// While the lockout is under 0.1, the timer rises 2 per unscaled second and the method
		// returns true for about half a second. When the timer passes 1, it is reset and the
		// lockout becomes 2. A call during the lockout sets it back to 1, so the lockout lasts
		// until calls stop and update counts it down.
		float increaseSpeed = 2f;

		if(forbiddenProximityTimer < 0.1f)
		{
			proximityTimer += increaseSpeed * FlxG.unscaledElapsed;

			if(proximityTimer > 1f)
			{
				forbiddenProximityTimer = 2;
				proximityTimer = 0;
			}
			else
			{
				return true;
			}
		}
		else
		{
			forbiddenProximityTimer = 1;
		}

		return false;
	}

	protected void decreaseForbiddenProximityTimer()
	{
		// Stops at 0.02 and does not go below 0.
		if(forbiddenProximityTimer > 0.02f)
		{
			forbiddenProximityTimer -= FlxG.unscaledElapsed;
		}
	}

	protected void teltaVanUpdate()
	{
		decreaseForbiddenProximityTimer();
	}
}
