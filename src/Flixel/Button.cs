/*
 * A clickable button, either an image or a text label, that runs a callback when the mouse is
 * pressed and then released over it. Each update first runs the hover check, which plays a sound
 * and fires _onOverlap on the frame the pointer enters. It then tracks the press and release, and
 * activate marks the button pressed for a third of a second. draw renders the base sprite, then
 * shows the highlight when the button is hovered, checked or selected by navigation: a tinted
 * screen-blended copy for static graphics, or animation frame "1" for animated ones. A Construct
 * overload must run first: the graphic overloads go through ini and loadGraphic to build the
 * highlight, while the text overload builds a GameText label whose glyphs define the hover area.
 */
namespace Flixel
{
	public class Button : FlxSprite
	{
		
		
		public bool pressed;
		
		
		/// <summary>
		/// Set by playSFXOnHover to the current hover state, and cleared by draw whenever a
		/// PlayerCursor exists but is hidden.
		/// </summary>
		public bool isSelected;
		
		
		/// <summary>
		/// True only when the latest mouse press started over this button while it was not already
		/// pressed; a click needs this plus releaseWhileSelected.
		/// </summary>
		private bool pressWhileSelected;
		
		
		private bool releaseWhileSelected;
		
		
		/// <summary>
		/// Recomputed at the start of every update; draw reads it to choose the highlight and text
		/// colour.
		/// </summary>
		private bool overlapsMouse;
		
		
		public GameText text;
		
		
		/// <summary>
		/// A second sprite built from the same graphic for non-animated buttons, drawn over the
		/// button while it is highlighted.
		/// </summary>
		public FlxSprite highlightSprite;
		
		
		public System.Action _onClick;
		
		
		public System.Action _onOverlap;
		
		
		/// <summary>
		/// Seconds left in the pressed state; when it reaches zero, pressed is cleared and the 4
		/// pixel upward shift is undone.
		/// </summary>
		private float pressedTimer;
		
		
		public bool isChecked;
		
		
		public bool isSelectedByNavigation;
		
		
		public GameText descriptionText;
		
		
		/// <summary>
		/// The hover state from the previous frame, so the hover sound and _onOverlap fire only on
		/// the frame the pointer enters.
		/// </summary>
		private bool wasOverlapping;
		
		
		public string saveName = string.Empty;
		
		
		public bool scalesOnMouse = true;
		
		
		/// <summary>
		/// Grows the hit box by this amount on each side, so the total width grows by twice the
		/// value.
		/// </summary>
		public float overlapZoneAddX;
		
		
		public float overlapZoneAddY;
		
		
		/// <summary>
		/// Shifts the whole hit box without changing its size.
		/// </summary>
		public float overlapZoneOffsetX;
		
		
		public float overlapZoneOffsetY;
		
		
		public Button()
		{
		}
		
		
		public void Construct(float X = 0, float Y = 0, UnityEngine.Sprite Graphic = null, System.Action OnClick = null, string Label = "", bool isAnimated = false)
		{
			// The base sprite is set up at the origin with no graphic, and ini then loads the
			// graphic. The position is assigned last.
			this.Construct(0f, 0f, null, false);
			this.ini(Graphic, OnClick, Label, isAnimated);
			this.x = X;
			this.y = Y;
		}
		
		public void Construct(float X = 0, float Y = 0, UnityEngine.Sprite[] Graphic = null, System.Action OnClick = null, string Label = "", bool isAnimated = false)
		{
			this.Construct(0f, 0f, null, false);
			this.ini(Graphic, OnClick, Label, isAnimated);
			this.x = X;
			this.y = Y;
		}
		
		/// <summary>
		/// Text-only overload: it loads no graphic, so this path never creates highlightSprite, and
		/// update and draw then measure hover against the label's glyphs.
		/// </summary>
		public void Construct(float X = 0, float Y = 0, string Label = "", System.Action OnClick = null, int size = 32, float width = -1f, string align = "center")
		{
			this.Construct(0f, 0f, null, false);
			this.x = X;
			this.y = Y;
			this._onClick = OnClick;
			if (width < 0f)
			{
				width = FlxG.height;
			}
			this.text = FlxNew.CreateText<GameText>(false);
			this.text.Construct(0f, 0f, FlxG.height, Label, size, align, 4288256409u, string.Empty, 0);
			this.text.addFilter(0f, 90f, 0u, 1f, 0f, 0f, 1f, 0.349f);
			this.text.setBorderStyle(FlxText.OUTLINE, 4278190080u, 0.1f, 1f);
			this.text.y = this.y;
		}
		
		public void SetAutoSizingOfText()
		{
			if (this.text != null)
			{
				this.text.adjustSizeToFrame = true;
			}
		}
		
		public void addSelectedState()
		{
		}
		
		public GameText addDescriptionText( string t, int size, uint color, string fontPath, int widthAdd = 0)
		{
			this.descriptionText = FlxNew.CreateText<GameText>(false);
			// The description is as wide as the button plus widthAdd and starts at the button's
			// position; draw keeps it following the button each frame.
			this.descriptionText.Construct(0f, 0f, this.width + (float)widthAdd, t, size, "center",  color, fontPath, 0);
			this.descriptionText.blend = null;
			this.descriptionText.disableUnderlay();
			this.descriptionText._x = this._x;
			this.descriptionText._y = this._y;
			return this.descriptionText;
		}
		
		public override FlxSprite loadGraphic(UnityEngine.Sprite Graphic, bool isAnimated = false, bool Reverse = false, int Width = 0, int Height = 0)
		{
			base.loadGraphic(Graphic, isAnimated, Reverse, Width, Height);
			// Animated buttons show their highlight by switching frames, so a separate highlight
			// sprite is built only for static graphics.
			if (!isAnimated)
			{
				this.highlightSprite = FlxNew.Create<FlxSprite>(false);
				this.highlightSprite.Construct(0f, 0f, null, false);
				this.highlightSprite.loadGraphic(Graphic, false, false, 0, 0);
				this.highlightSprite.color = 16776960u;
			}
			return this;
		}
		
		public override FlxSprite loadGraphic(UnityEngine.Sprite[] sprites, bool isAnimated = false, bool Reverse = false, int Width = 0, int Height = 0)
		{
			base.loadGraphic(sprites, isAnimated, Reverse, Width, Height);
			if (!isAnimated)
			{
				this.highlightSprite = FlxNew.Create<FlxSprite>(false);
				this.highlightSprite.Construct(0f, 0f, null, false);
				this.highlightSprite.loadGraphic(sprites, false, false, 0, 0);
				this.highlightSprite.color = 16776960u;
			}
			return this;
		}
		
		public void ini(UnityEngine.Sprite Graphic = null, System.Action OnClick = null, string Label = "", bool isAnimated = false)
		{
			// Frame "0" is the normal look and frame "1" the highlighted look; draw switches
			// between them.
			this.isAnimated = isAnimated;
			if (Graphic != null)
			{
				this.loadGraphic(Graphic, isAnimated, false, 0, 0);
				if (isAnimated)
				{
					this.animation.add("0", new System.Collections.Generic.List<int>{ 0 }, 30, true);
					this.animation.add("1", new System.Collections.Generic.List<int>{ 1 }, 30, true);
					this.animation.play("0", false, 0);
				}
			}
			if (this.highlightSprite != null)
			{
				this.highlightSprite.blend = BlendModes.BlendMode.Screen;
			}
			this._onClick = OnClick;
		}
		
		public void ini(UnityEngine.Sprite[] Graphic = null, System.Action OnClick = null, string Label = "", bool isAnimated = false)
		{
			this.isAnimated = isAnimated;
			if (Graphic != null)
			{
				this.loadGraphic(Graphic, isAnimated, false, 0, 0);
				if (isAnimated)
				{
					this.animation.add("0", new System.Collections.Generic.List<int>{ 0 }, 30, true);
					this.animation.add("1", new System.Collections.Generic.List<int>{ 1 }, 30, true);
					this.animation.play("0", false, 0);
				}
			}
			if (this.highlightSprite != null)
			{
				this.highlightSprite.blend = BlendModes.BlendMode.Screen;
			}
			this._onClick = OnClick;
		}
		
		public void setScale(int w, int h)
		{
			// The scale comes from the target width alone and is applied to both axes to keep the
			// proportions; a width of 100 and w = 150 give 1.5 on each axis.
			float scaleFactor = (float)w / this.width;
			this.scaleX = scaleFactor;
			this.scaleY = scaleFactor;
				if (this.highlightSprite != null)
				{
					this.highlightSprite.scaleX = (this.highlightSprite.scaleY = scaleFactor);
				}
		}
		
		private void playSFXOnHover()
		{
			// Tracks hover across frames: it compares the current hover state with wasOverlapping
			// and triggers only on the false-to-true change.
			bool isOverlapping = this.isOverlappingMouseCheck();
			// Let the text size it's overlapping boundaries
			if (this.text != null && this.highlightSprite == null)
			{
				isOverlapping = this.text.overlapsTextPrecisely(FlxG.mouse.getScreenPosition(null), false, null, false);
			}
			if (!this.wasOverlapping && isOverlapping)
			{
				overlapTrigger();
				if (this._onOverlap != null)
				{
					this._onOverlap.Invoke();
				}
			}
			this.wasOverlapping = isOverlapping;
			this.isSelected = isOverlapping;
		}
		
		public void overlapTrigger()
		{
			SFX.ButtonHovers();
			this.isSelected = true;
		}
		
		private bool isOverlappingMouseCheck()
		{
			// Returns false whenever a PlayerCursor exists but is hidden. Otherwise it tests the
			// mouse against the scaled bounds widened by the overlap fields: a width of 100,
			// scaleX of 1 and overlapZoneAddX of 10 give a box that starts 10 pixels to the left
			// and is 120 wide.
			return (PlayerCursor.instance == null || (PlayerCursor.instance != null && PlayerCursor.instance.shown)) && UMath.pointInCoordinates(FlxG.mouse.screenX, FlxG.mouse.screenY, this.screenX - this.overlapZoneAddX + this.overlapZoneOffsetX, this.screenY - this.overlapZoneAddY + this.overlapZoneOffsetY, this.scaleX * this.width + this.overlapZoneAddX * 2f, this.scaleY * this.height + this.overlapZoneAddY * 2f);
		}
		
		public void activate()
		{
			// Inactive buttons ignore activation entirely, including activation by code outside
			// update.
			if (!this.active)
			{
				return;
			}
			if (this.highlightSprite != null)
			{
				this.highlightSprite.offsetY = (this.offsetY = -4f);
			}
			this.pressed = true;
			this._onClick.Invoke();
			SFX.ButtonJustPressed();
			this.pressedTimer = 0.333f;
			// Both click flags are cleared, so a new click needs a fresh press and release.
			this.pressWhileSelected = (this.releaseWhileSelected = false);
		}
		
		public override void update()
		{
			playSFXOnHover();
			this.overlapsMouse = this.isOverlappingMouseCheck();
			// Let the text size it's overlapping boundaries
			if (this.text != null && this.highlightSprite == null)
			{
				this.overlapsMouse = this.text.overlapsTextPrecisely(FlxG.mouse.getScreenPosition(null), false, null, false);
			}	
			if (this.overlapsMouse && PlayerCursor.instance != null)
			{
				PlayerCursor.instance.isOverlapingButton = true;
			}
			// Only the frame of a new press decides whether a click may start. A press that begins
			// off the button, or while it is still pressed, cancels any pending click.
			if (FlxG.mouse.justPressed)
			{
				if (this.overlapsMouse && !this.pressed)
				{
					this.pressWhileSelected = true;
				}
				else
				{
					this.pressWhileSelected = false;
				}
			}
			if (this.pressWhileSelected)
			{
				if (FlxG.mouse.justReleased)
				{
					if (this.overlapsMouse)
					{
						this.releaseWhileSelected = true;
					}
					else
					{
						this.releaseWhileSelected = false;
					}
				}	
				// The click fires on the release frame only if the button is live, not already
				// pressed, has a callback and the game is not paused.
				if (!this.pressed && this.exists && this.visible && this.active && this.releaseWhileSelected && this.pressWhileSelected && this._onClick != null && !FlxG.paused)
				{
					activate();
				}
			}
			if (this.pressedTimer > 0f)
			{
				this.pressedTimer -= this.timeElapsed;
				if (this.pressedTimer <= 0f)
				{
					this.pressed = false;
					if (this.highlightSprite != null)
					{
						this.highlightSprite.offsetY = (this.offsetY = 0f);
					}
				}
			}
			base.update();
		}
		
		public override void draw()
		{
			base.draw();
			// A hidden cursor clears hover and selection, so keyboard or pad navigation alone
			// decides the highlight.
			if (PlayerCursor.instance != null && !PlayerCursor.instance.shown)
			{
				this.overlapsMouse = (this.isSelected = false);
			}
			if (this.overlapsMouse || this.isChecked || this.isSelectedByNavigation)
			{
				if (!this.isAnimated)
				{
					if (this.highlightSprite != null)
					{
						this.highlightSprite.scrollFactorX = this.scrollFactorX;
						this.highlightSprite.scrollFactorY = this.scrollFactorY;
						this.highlightSprite._x = this._x;
						this.highlightSprite._y = this._y;
						this.highlightSprite.originX = this.originX;
						this.highlightSprite.originY = this.originY;
						this.highlightSprite.offsetY = this.offsetY;
						this.highlightSprite.angle = this.angle;
						this.highlightSprite.draw();
					}
				}
				else
				{
					this.animation.play("1", false, 0);
				}
			}
			else if (this.isAnimated)
			{
				this.animation.play("0", false, 0);
			}
			if (this.highlightSprite != null)
			{
				// The highlight scale follows scaleX on both axes each frame, so it matches the
				// button after setScale or external scaling.
				this.highlightSprite.scaleY = (this.highlightSprite.scaleX = this.scaleX);
			}
			if (this.text != null)
			{
				// Clamp the width and height to fix the padding issues
				this.width = this.text.textWidth;
				this.height = this.text.textHeight;
				this.text.scrollFactorX = this.scrollFactorX;
				this.text.scrollFactorY = this.scrollFactorY;
				this.text.x = this.x;
				this.text.y = this.y;
				this.text.draw();
				// Hover or navigation selection takes priority over the checked colour, and the
				// grey colour applies otherwise.
				if (this.overlapsMouse || this.isSelectedByNavigation)
				{
					this.text.color = Const.COLOR_TEXT_WHITE;
				}
				else if (this.isChecked)
				{
					this.text.color = Const.COLOR_TEXT_YELLOW_WHITE;
				}
				else
				{
					this.text.color = Const.COLOR_TEXT_GREY;
				}
			}
			if (this.descriptionText != null)
			{
				this.descriptionText.offsetX = this.offsetX;
				this.descriptionText.offsetY = this.offsetY;
				this.descriptionText._x = this._x;
				this.descriptionText._y = this._y;
				this.descriptionText.update();
				this.descriptionText.draw();
			}
		}
		
		
		
	}
}
