/// <summary>
/// Typed pool of TutorialShootTargetEnemy objects.
/// </summary>
public class FlxTypedGroupTutorialShootTargetEnemy : FlxTypedGroup<TutorialShootTargetEnemy>
{
}
