/// <summary>
/// A screen size; two resolutions are equal when width and height match.
/// </summary>
public struct GameResolution
{
	public int width;
	public int height;

	public GameResolution(int width, int height)
	{
		this.width = width;
		this.height = height;
	}

	public override bool Equals(object obj)
	{
		return obj is GameResolution && this == (GameResolution)obj;
	}

	public override int GetHashCode()
	{
		return width * 100000 + height;
	}

	public static bool operator ==(GameResolution a, GameResolution b)
	{
		return a.width == b.width && a.height == b.height;
	}

	public static bool operator !=(GameResolution a, GameResolution b)
	{
		return !(a == b);
	}
}
