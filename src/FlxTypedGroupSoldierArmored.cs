/// <summary>
/// Concrete typed pool for SoldierArmored instances, filled by SoldierArmored.CreateGroup.
/// </summary>
public class FlxTypedGroupSoldierArmored : FlxTypedGroup<SoldierArmored>
{
}
