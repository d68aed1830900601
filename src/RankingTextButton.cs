/*
 * Shows a leaderboard row of rank, player name and score over a highscore background, built
 * directly on the plain button group with no stored label or callback. Construct shortens the name
 * to Const.MAX_PLAYER_NAME_LENGTH and prefixes the rank with '#'. Position, size and per-frame
 * vertical syncing all follow the background sprite, which the getters read.
 */
using UnityEngine;
using Flixel;
using DG.Tweening;

public class RankingTextButton : TextButtonGroup
{
    public FlxSprite textBKGButton;

    BlockyText rankText;
    BlockyText playerNameText;
    BlockyText scoreText;

    public void Construct(string rank, string playerName, string score, Sprite textBKG, uint textColor)
    {
        Construct();

        // A name longer than the limit keeps only its first MAX_PLAYER_NAME_LENGTH characters.
        if(playerName.Length > Const.MAX_PLAYER_NAME_LENGTH)
        {
            playerName = playerName.Substring(0, Const.MAX_PLAYER_NAME_LENGTH);
        }

        this.textBKGButton = FlxNew.Create<FlxSprite>();
        this.textBKGButton.Construct(0, 0);
        this.textBKGButton.loadGraphic(Data.instance.SpriteHighscoreBKG);
        this.add(this.textBKGButton);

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
    /// Sets the labels verbatim. No '#' is added and the name is not cut, unlike in Construct.
    /// </summary>
    public void updateInfo(string rank, string playerName, string score)
    {
        rankText.text = rank;
        playerNameText.text = playerName;
        scoreText.text = score;
    }

    /// <summary>
    /// Every column uses the fixed RANK_TEXT_FONT_SIZE, left-aligned, in white before Construct
    /// recolours it.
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

            // Each column is offset from the previous one, so for x = 0 the texts land at 12, 112
            // and 312.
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

            // The texts take the background's _y after it has moved, not the raw value.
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

        // Repeated every frame so the texts track any later vertical movement of the background.
        rankText._y = this._y;
        scoreText._y = this._y;
        playerNameText._y = this._y;
    }
}
