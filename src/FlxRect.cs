/// <summary>
/// A rectangle by its top-left corner and size. recycle hands out pooled rectangles like
/// Point.recycle; they are valid until the next resetPoolIndex (once per frame).
/// </summary>
public class FlxRect
{
	public float x;
	public float y;
	public float width;
	public float height;

	public FlxRect(float X = 0, float Y = 0, float Width = 0, float Height = 0)
	{
		set(X, Y, Width, Height);
	}

	public FlxRect set(float X = 0, float Y = 0, float Width = 0, float Height = 0)
	{
		x = X;
		y = Y;
		width = Width;
		height = Height;

		return this;
	}

	public float left
	{
		get { return x; }
	}

	public float right
	{
		get { return x + width; }
	}

	public float top
	{
		get { return y; }
	}

	public float bottom
	{
		get { return y + height; }
	}

	/// <summary>
	/// Edges count as inside.
	/// </summary>
	public bool containsFlxPoint(Point point)
	{
		return UMath.pointInFlxRect(point.x, point.y, this);
	}

	private static int _rectI = 0;

	private static System.Collections.Generic.List<FlxRect> _weakRects = new System.Collections.Generic.List<FlxRect>();

	public static FlxRect recycle(float X = 0, float Y = 0, float Width = 0, float Height = 0)
	{
		if (_rectI >= _weakRects.Count)
			_weakRects.Add(new FlxRect());

		_rectI++;

		return _weakRects[_rectI - 1].set(X, Y, Width, Height);
	}

	public static void resetPoolIndex()
	{
		_rectI = 0;
	}
}
