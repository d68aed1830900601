/// <summary>
/// Typed pool of EnemyBoss2ExtRandom objects.
/// </summary>
public class FlxTypedGroupEnemyBoss2ExtRandom : FlxTypedGroup<EnemyBoss2ExtRandom>
{
}
