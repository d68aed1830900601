/// <summary>
/// Typed pool of EnemyBoss2 objects.
/// </summary>
public class FlxTypedGroupEnemyBoss2 : FlxTypedGroup<EnemyBoss2>
{
}
