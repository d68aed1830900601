/// <summary>
/// Typed pool of EnemyBoss2Ext objects.
/// </summary>
public class FlxTypedGroupEnemyBoss2Ext : FlxTypedGroup<EnemyBoss2Ext>
{
}
