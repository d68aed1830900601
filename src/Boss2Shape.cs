/// <summary>
/// One formation of a Boss2: its shape matrix (a SHAPE_* string) and the numbers the boss and its
/// parts use while it stands. health is the heart's; the other parts get a tenth of it.
/// </summary>
public class Boss2Shape
{
	public string shape;

	public float health;

	public float spawnSpeed;

	public int enemySetIndex;

	public float followSpeed;

	public float maxSpeed;

	public float rotateSpeed;

	public float regenSpeed;

	public float propelerDamageMulti;

	public Boss2Shape(string shape, float health, float spawnSpeed, int enemySetIndex, float followSpeed, float maxSpeed, float rotateSpeed, float regenSpeed = 1f, float propelerDamageMulti = 1f)
	{
		this.shape = shape;
		this.health = health;
		this.spawnSpeed = spawnSpeed;
		this.enemySetIndex = enemySetIndex;
		this.followSpeed = followSpeed;
		this.maxSpeed = maxSpeed;
		this.rotateSpeed = rotateSpeed;
		this.regenSpeed = regenSpeed;
		this.propelerDamageMulti = propelerDamageMulti;
	}
}
