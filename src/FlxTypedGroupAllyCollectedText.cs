/// <summary>
/// A concrete, non-generic FlxTypedGroup type that holds AllyCollectedText objects.
/// </summary>
public class FlxTypedGroupAllyCollectedText : FlxTypedGroup<AllyCollectedText>
{
}
