/// <summary>
/// Typed pool of FinalEnemyBoss2PartShield objects.
/// </summary>
public class FlxTypedGroupFinalEnemyBoss2PartShield : FlxTypedGroup<FinalEnemyBoss2PartShield>
{
}
