/*
 * Shows one leaderboard row: a highscore background sprite with three BlockyText columns for rank,
 * player name and score, laid out left to right. The x setter moves the background and spaces the
 * columns at fixed gaps. The y setter and every update copy the background's _y onto the three
 * texts, so they stay level with it. The player name is cut to Const.MAX_PLAYER_NAME_LENGTH
 * characters before it is shown.
 */
using UnityEngine;
using Flixel;
using DG.Tweening;

public class NewGoalTextButton : GoalTextButton
{
    BlockyText rankText;
    BlockyText playerNameText;
    BlockyText scoreText;

    public void Construct(string text, string rank, string playerName, string score, Sprite textBKG, uint textColor)
    {
        // Runs the base setup, which stores the label and a null click callback. The row then
        // builds its own background and texts below.
        Construct(text, null, null, textBKG, null, textColor);

        this.text = text;

        // For example, with a limit of 12, a 15-character name keeps only its first 12 characters.
        if(playerName.Length > Const.MAX_PLAYER_NAME_LENGTH)
        {
            playerName = playerName.Substring(0, Const.MAX_PLAYER_NAME_LENGTH);
        }

        this.textBKGButton = FlxNew.Create<FlxSprite>();
        this.textBKGButton.Construct(0, 0);
        this.textBKGButton.loadGraphic(Data.instance.SpriteHighscoreBKG);
        this.add(this.textBKGButton);

        // The rank is shown with a leading '#'.
        this.rankText = createText("#" + rank);
        this.add(rankText);
        this.rankText.color = textColor;

        this.playerNameText = createText(playerName);
        this.add(playerNameText);
        this.playerNameText.color = textColor;

        this.scoreText = createText(score);
        this.add(scoreText);
        this.scoreText.color = textColor;

        this.textBKGButton.shakesOpposite = false;
    }

    /// <summary>
    /// Replaces the three labels as given. Unlike Construct, it neither prefixes '#' to the rank
    /// nor shortens the name, so callers pass values that are already formatted.
    /// </summary>
    public void updateInfo(string rank, string playerName, string score)
    {
        rankText.text = rank;
        playerNameText.text = playerName;
        scoreText.text = score;
    }

    /// <summary>
    /// Hides the base helper. It uses the fixed RANK_TEXT_FONT_SIZE with no length scaling, filter
    /// or outline, and it is the version this class's Construct calls.
    /// </summary>
    BlockyText createText(string text)
    {
        var t = FlxNew.CreateText<BlockyText>();
        t.Construct(0, 0, TasksGroup.GOAL_TEXT_WIDTH, text, UMath.round(TasksGroup.RANK_TEXT_FONT_SIZE), "left", (uint) 0xFFFFFF);
        t.alignment = "left";

        return t;
    }

    float __x = 0;
    public override float x { 
        get{ return this.textBKGButton.x; }
        set{ 
            __x = value;

            textBKGButton.x = value;

            // Columns sit 12, then 100, then 200 pixels apart. For example, x = 50 puts rank, name
            // and score at 62, 162 and 362.
            rankText.x = textBKGButton.x + 12;
            playerNameText.x = rankText.x + 100;
            scoreText.x = playerNameText.x + 200;
        }
    }

    float __y = 0;
    public override float y { 
        get{ return this.__y; }
        set{ 
            __y = value;

            textBKGButton.y = value;

            // The texts follow the background's _y, not the raw value just assigned.
            rankText._y = this._y;
            scoreText._y = this._y;
            playerNameText._y = this._y;
        }
    }

    public override float _x { 
        get{ return this.textBKGButton._x;  }
    }

    public float _y { 
        get{ return this.textBKGButton._y;  }
    }

    public override float width { 
        get{ return this.textBKGButton.width;   }
    }

    public override float height { 
        get{ return this.textBKGButton.height;   }
    }


    public override void update()
    {
        base.update();

        // Re-copying the background's _y every frame keeps the texts level with it even if its
        // position changes after the setter ran.
        rankText._y = this._y;
        scoreText._y = this._y;
        playerNameText._y = this._y;
    }
}
