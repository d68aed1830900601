/// <summary>
/// Typed pool of EnemyBoss2 objects, the ones the game calls Boss2.
/// </summary>
public class FlxTypedGroupBoss2 : FlxTypedGroup<EnemyBoss2>
{
}
