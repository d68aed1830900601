/// <summary>
/// Typed pool of EnemyBoss2ExtShields objects.
/// </summary>
public class FlxTypedGroupEnemyBoss2ExtShields : FlxTypedGroup<EnemyBoss2ExtShields>
{
}
