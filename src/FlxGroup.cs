/*
 * A non-generic name for a typed group of any FlxBasic, as taken by copyFlagsFromParent.
 */
using UnityEngine;

public class FlxGroup : FlxTypedGroup<FlxBasic>
{

    public FlxGroup()
    {
    }
}
