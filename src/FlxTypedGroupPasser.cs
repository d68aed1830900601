/// <summary>
/// Non-generic FlxTypedGroup of Passer elements, adding no members.
/// </summary>
public class FlxTypedGroupPasser: FlxTypedGroup<Passer>
{
    public FlxTypedGroupPasser(): base()
    {

    }

}
