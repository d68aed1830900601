/*
 * Holds a label string and a click callback on top of the base button group, and supplies a helper
 * that builds a left-aligned, outlined BlockyText whose size scale depends on the text length.
 * Subclasses call Construct first and then override the position and size properties with their
 * own geometry.
 */
using UnityEngine;
using System;
using Flixel;
using DG.Tweening;

public class GoalTextButton : TextButtonGroup
{
    public FlxSprite trophyBKG;
    public FlxSprite textBKGButton;

    protected FlxSprite trophy;

    protected Action onClicked;

    protected BlockyText t;
    public string text;

    public GoalTextButton() : base()
    {
    }

    public void Construct(string text, Action onClicked, Sprite trophyBKG, Sprite textBKG, Sprite trophy, uint textColor)
    {
        Construct();

        this.text = text;
        this.onClicked = onClicked;
    }

    BlockyText createText(string text)
    {
        float actualClampedTextSizeScale = 1.52f;

        // Maps a length between 16 and 54 characters onto a scale from 1.52 down to 1. For
        // example, a 35-character string sits halfway, giving 1.26 and a requested size of
        // round(36 * 1.26) = 45.
        actualClampedTextSizeScale = scaleclamp(text.Length, 16.0f, 54.0f, 1.52f, 1);

		var t = FlxNew.CreateText<BlockyText>();
		t.Construct(0, 0, TasksGroup.GOAL_TEXT_WIDTH, text, UMath.round(36 * actualClampedTextSizeScale), "left", (uint) 0xFFFFFF);
		t.alignment = "left";
        
        t.addFilter(2.0f, 90.0f, 0U, 1, 0.0f, 0.0f, 1, 0.149f);
        t.setBorderStyle(FlxText.OUTLINE, (uint) 0x000000, 1.8f, 1);
        // The size requested in Construct above is replaced here by the fixed
        // TasksGroup.TEXT_SIZE.
        t.size = TasksGroup.TEXT_SIZE;
        
        return t;
    }

    float __x;
    public override float x { 
        get{ return 0;    }
        set{ 
            this.__x = value;
        }
    }

    float __y;
    public override float y { 
        get{ return this.__y; }
        set{ 
            this.__y = value;
        }
    }

    public override float _x { 
        get{ return 0;    }
    }

    public float _y { 
        get{ return 0;    }
    }

    public override float width { 
        get{ return 0;   }
    }

    public override float height { 
        get{ return 0;   }
    }

    public override void update()
    {
        base.update();
    }
}
