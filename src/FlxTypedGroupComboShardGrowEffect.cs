/// <summary>
/// A concrete, non-generic FlxTypedGroup type that holds ComboShardGrowEffect objects.
/// </summary>
public class FlxTypedGroupComboShardGrowEffect : FlxTypedGroup<ComboShardGrowEffect>
{
}
