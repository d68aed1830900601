/// <summary>
/// Base for animations owned by an FlxAnimationController. Setting curIndex also sets the parent's
/// frameIndex when a parent exists. update does nothing, and clone returns null unless overridden.
/// </summary>
public class FlxBaseAnimation
{
	public FlxAnimationController parent;

	public string name;

	private int _curIndex;

	public FlxBaseAnimation(FlxAnimationController Parent, string Name)
	{
		parent = Parent;
		name = Name;
	}

	public int curIndex
	{
		get
		{
			return _curIndex;
		}
		set
		{
			_curIndex = value;
			if (parent != null)
			{
				parent.frameIndex = value;
			}
		}
	}

	public virtual void destroy()
	{
		parent = null;
	}

	public virtual void update()
	{
	}

	public virtual FlxAnimation clone(FlxAnimationController Parent)
	{
		return null;
	}
}
