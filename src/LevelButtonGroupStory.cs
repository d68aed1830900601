
/// <summary>
/// A story card with no graphics or animations of its own: setupGraphics and checkAnimations are
/// empty, position and size go through a private frame sprite, and the two-argument Construct
/// forwards to the base overload with false.
/// </summary>
public class LevelButtonGroupStory : LevelButtonGroup
{
	private FlxSprite frame;

	public LevelButtonGroupStory()
	{
	}

	public void Construct(float x, LevelButtonData totalData)
	{
		Construct(x, totalData, false);
	}

	protected override void setupGraphics()
	{
	}

	protected override void checkAnimations()
	{
	}

	public override float midX
	{
		get
		{
			return frame._x;
		}
	}

	public override float midY
	{
		get
		{
			return frame._y;
		}
	}

	public override float width
	{
		get
		{
			return frame.width;
		}
	}

	public override float height
	{
		get
		{
			return frame.height;
		}
	}

	public override float x
	{
		get
		{
			return _x;
		}
		set
		{
			_x = value;
			frame.x = value;
		}
	}

	public override float y
	{
		get
		{
			return _y;
		}
		set
		{
			_y = value;
			frame.y = value;
		}
	}
}
