/*
 * Base group for menu rows. Construct runs the group setup and zeroes the scroll factors so the
 * row stays fixed on screen. The virtual position and size properties return 0 and ignore writes
 * until a subclass overrides them.
 */
using UnityEngine;
using Flixel;

//Menu with buttons
public class TextButtonGroup : FlxGroup
{
    public TextButtonGroup() : base()
    {
    }

    public void Construct()
    {
        Construct(0);

        scrollFactorX = scrollFactorY = 0;
    }

    public virtual float x { get { return 0; } set{ } }
    public virtual float y { get { return 0; } set{ } }
    public virtual float height { get { return 0; } set{ } }
    public virtual float width { get { return 0; } set{ } }
    public virtual float _x { get { return 0; } set{ } }
}
