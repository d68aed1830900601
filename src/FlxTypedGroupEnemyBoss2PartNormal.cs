/// <summary>
/// Typed pool of EnemyBoss2PartNormal objects.
/// </summary>
public class FlxTypedGroupEnemyBoss2PartNormal : FlxTypedGroup<EnemyBoss2PartNormal>
{
}
