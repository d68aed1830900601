/*
 * Test scene for point-in-polygon hits: a spinning avatar sprite stretched to double width carries
 * a mask, and a starship sprite follows the mouse. Each update logs whether the starship's
 * position lies inside the avatar's mask polygon.
 */
using System.Collections.Generic;

public class TestPointInPolygonState : FlxState {
    FlxSprite hitEntity;
    FlxSprite staticEntity;
    List<Point> points;
    public TestPointInPolygonState ()
    {

    }
    public override void create ()
    {
        base.create ();
        // Polygon.dots is created before the sprites turn on drawDots and is added after them in
        // create.
        Polygon.dots = FlxNew.Create<FlxGroup> (false);
        Polygon.dots.Construct (0);
        hitEntity = FlxNew.Create<FlxSprite> (false);
        hitEntity.Construct (200, 300, null );
        hitEntity.loadGraphic (Data.instance.SpriteAvatarGeneral );
        
        add (hitEntity );
        hitEntity.angularVelocity = 100;
        hitEntity.scaleX = 2;
        hitEntity.drawDots = true;
        hitEntity.createMask ();
        hitEntity.mask.drawDots = true;
        staticEntity = FlxNew.Create<FlxSprite> (false);
        staticEntity.Construct (240, 240, null );
        staticEntity.loadGraphic (Data.instance.SpriteSoldierStarship );
        
        add (staticEntity );
        add (Polygon.dots );
    }
    public override void update ()
    {
        base.update ();
        // The tested point is the starship's _x and _y, copied from the mouse each frame.
        staticEntity._x = FlxG.mouse.x;
        staticEntity._y = FlxG.mouse.y;
        log (PH.PolygonContainsPoint (hitEntity.mask.getMask (), new Point ( staticEntity._x, staticEntity._y ) ) );
    }
}
