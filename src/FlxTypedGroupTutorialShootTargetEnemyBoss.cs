/// <summary>
/// Typed pool of TutorialShootTargetEnemyBoss objects.
/// </summary>
public class FlxTypedGroupTutorialShootTargetEnemyBoss : FlxTypedGroup<TutorialShootTargetEnemyBoss>
{
}
