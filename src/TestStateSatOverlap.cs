/*
 * Test scene for SAT overlap between two 100x100 squares, red at the origin and blue at (100,100),
 * each moved by its own MoveWASD component. Holding R rotates the red square, and each update logs
 * the overlap result together with the red square's position.
 */
using UnityEngine;

public class TestStateSatOverlap : FlxState {

    FlxSprite hitEntity;
    FlxSprite staticEntity;
    
    public TestStateSatOverlap ()
    {
        
    }
    public override void create ()
    {
        base.create ();
        Polygon.dots = FlxNew.Create<FlxGroup> (false);
        Polygon.dots.Construct (0);
        
        hitEntity = FlxNew.Create<FlxSprite> (false);
        hitEntity.Construct (0, 0, null );
        hitEntity.makeGraphic (100, 100, 0xFFFF3333u );
        
        add (hitEntity );
        
        staticEntity = FlxNew.Create<FlxSprite> (false);
        staticEntity.Construct (100, 100, null );
        staticEntity.makeGraphic (100, 100, 0xFF3333FFu );
        MoveWASD hitMover = hitEntity.gameObject.AddComponent<MoveWASD>();
        // The red square's mover keeps MoveWASD's default keys, while the blue one is bound to W,
        // A, S and D below.
        hitMover.Construct (hitEntity );
         
        MoveWASD staticMover = staticEntity.gameObject.AddComponent<MoveWASD>();
        staticMover.Construct (staticEntity );
        staticMover.leftKey = KeyCode.A;
        staticMover.rightKey = KeyCode.D;
        staticMover.downKey = KeyCode.S;
        staticMover.upKey = KeyCode.W;
        
        // A green square at half scale is placed at the red square's starting position once and
        // doesn't follow later movement.
        FlxSprite center = FlxNew.Create<FlxSprite> (false);
        center.Construct (0, 0, null);
        center.makeGraphic (100, 100, 0xFF33FF33u );
        add (center );
        center.scaleX = center.scaleY = 0.5f;
        center._x = hitEntity._x;
        center._y = hitEntity._y;
    }
    public override void update ()
    {
        base.update ();
        if (Input.GetKey (KeyCode.R))
        {
            // Scaling by timeElapsed keeps the turn rate at 100 per second whatever the frame
            // rate.
            hitEntity.angle += 100 * timeElapsed;
        }
        log ( staticEntity.SATOverlap ( hitEntity ), hitEntity.x, hitEntity.y );
    }
    
}
