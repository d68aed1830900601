/// <summary>
/// Typed pool of ConditionText objects.
/// </summary>
public class FlxTypedGroupConditionText : FlxTypedGroup<ConditionText>
{
}
