/// <summary>
/// Typed pool of Enemy objects.
/// </summary>
public class FlxTypedGroupEnemy : FlxTypedGroup<Enemy>
{
}
