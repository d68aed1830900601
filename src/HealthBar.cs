using Flixel;

/// <summary>
/// An enemy health bar: a background strip under a FadeBar, barWidth by barHeight pixels. It
/// follows its enemy, barDistance above it plus offY; a boss bar instead sits fixed and centred in
/// the boss frame at the bottom of the screen. It is hidden until a hit: setValue shows it for a
/// second (bosses hold it up every frame), then it fades out at fadeSpeed alpha per second.
/// </summary>
public class HealthBar : FadeBar
{
	public float currentValue;
	public float maxValue;
	public bool isBoss;
	public float holdBarsTimer;
	public float fadeSpeed = 1f;
	public float offY;

	protected FlxSprite background;
	protected float barWidth;
	protected float barHeight;
	protected float barDistance;

	public void Construct(FlxSprite parent, float barWidth, float currentValue, float maxValue, float barHeight = 3f, float barDistance = 6f)
	{
		base.Construct(0, 0, Data.instance.SpriteHealthGreenBar, Data.instance.SpriteHealthReduceBar);
		this.parent = parent;
		this.barWidth = barWidth;
		this.barHeight = barHeight;
		this.barDistance = barDistance;
		this.currentValue = currentValue;
		this.maxValue = maxValue;

		background = FlxNew.Create<FlxSprite>(false);
		background.Construct(0, 0, Data.instance.SpriteHealthBKG);

		fitToBar(background);
		fitToBar(damageBar);
		fitToBar(this);
		barScale = damageBar.barScale = currentValue / maxValue;
		setAlpha(0);
	}

	private void fitToBar(FlxSprite sprite)
	{
		// Origin at the top left, so the sprite grows from the bar's left edge.
		sprite.originX = sprite.originY = 0;
		sprite.scaleX = barWidth / sprite.width;
		sprite.scaleY = barHeight / sprite.height;
	}

	private void setAlpha(float value)
	{
		alpha = damageBar.alpha = background.alpha = value;
	}

	public void setValue(float value)
	{
		currentValue = value;
		barScale = currentValue / maxValue;
		holdBarsTimer = 1f;
		setAlpha(1);
	}

	public void resetValue()
	{
		currentValue = maxValue;
		barScale = damageBar.barScale = 1f;
		holdBarsTimer = 0;
		setAlpha(0);
	}

	public override void update()
	{
		base.update();
		holdBarsTimer -= timeElapsed;
		if (holdBarsTimer > 0)
		{
			setAlpha(1);
		}
		else
		{
			setAlpha(alpha - fadeSpeed * timeElapsed);
		}

		float left;
		float top;
		if (isBoss)
		{
			left = FlxG.center - barWidth * 0.5f;
			top = FlxG.height - 30 - barHeight * 0.5f;
		}
		else
		{
			left = parent._x - barWidth * 0.5f;
			top = parent._y - parent.height * 0.5f - barDistance - barHeight + offY;
		}
		background.scrollFactorX = background.scrollFactorY = damageBar.scrollFactorX = damageBar.scrollFactorY = scrollFactorX = scrollFactorY = isBoss ? 0 : 1;
		background.x = damageBar.x = x = left;
		background.y = damageBar.y = y = top;
	}

	public override void draw()
	{
		if (alpha <= 0)
		{
			return;
		}
		background.draw();
		base.draw();
	}

	public override void destroy()
	{
		if (background != null)
		{
			background.destroy();
		}
		background = null;
		base.destroy();
	}
}
