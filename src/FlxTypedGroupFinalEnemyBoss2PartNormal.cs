/// <summary>
/// Typed pool of FinalEnemyBoss2PartNormal objects.
/// </summary>
public class FlxTypedGroupFinalEnemyBoss2PartNormal : FlxTypedGroup<FinalEnemyBoss2PartNormal>
{
}
