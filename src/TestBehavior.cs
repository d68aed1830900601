/*
 * Each update runs the base update, then forces horizontal velocity to 200.
 */
using UnityEngine;

public class TestBehavior : FlxMover
{
    public TestBehavior()
    {
    }

    public override void update()
    {
        base.update();

        velocity.x = 200;
    }
}
