/*
 * Drives a FlxMover's velocity from WASD, arrow or TFGH keys: each Update reads the keys into the
 * direction flags, then move accelerates, brakes and pushes each axis and caps the result. Both
 * axes follow the same pattern, with negative y meaning up. Other code may set hitEdgeIDX,
 * hitEdgeIDY and propelerHittingEnemy; edge values push the mover every frame until changed
 * elsewhere, while propelerHittingEnemy lasts one move call. init must run first, since it sets
 * target, MOVE_SPEED and maxSpeed.
 */
using UnityEngine;

public class TeltaVanMovement : MonoBehaviour
{
    public FlxMover target;

    /// <summary>
    /// Acceleration per unit of target.timeElapsed; it is 0 until init runs.
    /// </summary>
    protected float MOVE_SPEED;
    public float maxSpeed;

    protected bool isMovingHorizontal;
    protected bool isMovingVertical;

    protected bool isMovingUp;
    protected bool isMovingDown;
    protected bool isMovingRight;
    protected bool isMovingLeft;

    /// <summary>
    /// While true, an axis with no key held is not braked; move clears it at the end of each call,
    /// so it must be set again before every call to keep its effect.
    /// </summary>
    public bool propelerHittingEnemy;

    /// <summary>
    /// Stays -1 when no edge is touched; any value other than -1 turns off idle braking on that
    /// axis, but only the listed codes add a push.
    /// </summary>
    public int hitEdgeIDX = -1; // 0 stanga; 1 dreapta
    public int hitEdgeIDY = -1; // 2 sus; 3 jos

    // Use this for initialization
    void Start () 
    {
        
    }

    public void init(FlxMover target)
    {
        this.target = target;
        MOVE_SPEED = 1344f;
        maxSpeed = 319.19998f;
    }
	
	// Update is called once per frame
	void Update () 
    {
        inputCheck();

        move();
	}

    public void move()
    {
        float DIR_CHANGE_MODIFIER = 1.07f;
        // At timeElapsed 1/60 this is 22.4, so a reversing key adds 23.968 and an edge push adds
        // 11.2.
        float speedChange = MOVE_SPEED * target.timeElapsed;

        // x axis moving
        if (isMovingHorizontal)
        {
            // case a - d, w - s
            if (isMovingRight && isMovingLeft)
            {
                // Opposite keys together brake toward zero. The clamp matters: velocity 10 minus
                // 22.4 would give -12.4, and the next check would then push it back up instead of
                // stopping at 0.
                if(target.velocity.x > 0)
                {
                    target.velocity.x -= speedChange;
                    if(target.velocity.x < 0)
                        target.velocity.x = 0;
                }
                if(target.velocity.x < 0)
                {
                    target.velocity.x += speedChange;
                    if(target.velocity.x > 0)
                        target.velocity.x = 0;
                }

            }
            else
            {
                if (isMovingRight)
                {
                    // Pressing against the current motion uses the 1.07 factor, so reversing is
                    // slightly quicker than speeding up.
                    if (target.velocity.x < 0)
                    {
                        target.velocity.x += DIR_CHANGE_MODIFIER * speedChange;
                    }
                    else
                    {
                        target.velocity.x += speedChange;
                    }
                }

                if (isMovingLeft)
                {
                    if (target.velocity.x > 0)
                    {
                        target.velocity.x -= DIR_CHANGE_MODIFIER * speedChange;
                    }
                    else
                    {
                        target.velocity.x -= speedChange;
                    }
                }
            }
        }
        else
        {
            // No key on this axis: brake to zero, except while touching an edge or while the
            // propeller flag is set, so braking does not work against the push.
            if(hitEdgeIDX == -1 && !propelerHittingEnemy)
            {
                if(target.velocity.x > 0)
                {
                    target.velocity.x -= speedChange;
                    if(target.velocity.x < 0)
                        target.velocity.x = 0;
                }
                if(target.velocity.x < 0)
                {
                    target.velocity.x += speedChange;
                    if(target.velocity.x > 0)
                        target.velocity.x = 0;
                }
            }

        }

        // y axis moving
        if(isMovingVertical)
        {
            // case a - d, w - s
            if (isMovingUp && isMovingDown)
            {
                if(target.velocity.y > 0)
                {
                    target.velocity.y -= speedChange;
                    if(target.velocity.y < 0)
                        target.velocity.y = 0;
                }
                if(target.velocity.y < 0)
                {
                    target.velocity.y += speedChange;
                    if(target.velocity.y > 0)
                        target.velocity.y = 0;
                }

            }
            else
            {
                if (isMovingUp)
                {
                    // Up lowers velocity.y, so positive y points down the screen.
                    if (target.velocity.y > 0)
                    {
                        target.velocity.y -= DIR_CHANGE_MODIFIER * speedChange;
                    }
                    else
                    {
                        target.velocity.y -= speedChange;
                    }
                }

                if (isMovingDown)
                {
                    if (target.velocity.y < 0)
                    {
                        target.velocity.y += DIR_CHANGE_MODIFIER * speedChange;
                    }
                    else
                    {
                        target.velocity.y += speedChange;
                    }
                }
            }
        }
        else
        {
            if (hitEdgeIDY == -1 && !propelerHittingEnemy)
            {
                if(target.velocity.y > 0)
                {
                    target.velocity.y -= speedChange;
                    if(target.velocity.y < 0)
                        target.velocity.y = 0;
                }
                if(target.velocity.y < 0)
                {
                    target.velocity.y += speedChange;
                    if(target.velocity.y > 0)
                        target.velocity.y = 0;
                }
            }
        }

        // border hit bounce
        float bounceAwayMod = 0.5f * speedChange;

        // Applied even while keys are held; codes 0 and 2 push toward positive x and y, 1 and 3
        // toward negative.
        if(hitEdgeIDX == 0)
        {
            target.velocity.x += bounceAwayMod;
        }
        if(hitEdgeIDX == 1)
        {
            target.velocity.x += -bounceAwayMod;
        }
        if(hitEdgeIDY == 2)
        {
            target.velocity.y += bounceAwayMod;
        }
        if(hitEdgeIDY == 3)
        {
            target.velocity.y += -bounceAwayMod;
        }

        propelerHittingEnemy = false;

        // Called last, so the cap sees this frame's key, brake and edge changes together.
        target.limitVelocity(maxSpeed);
    }

    protected void inputCheck()
    {
        this.isMovingUp = Input.GetKey(KeyCode.W)       || Input.GetKey(KeyCode.UpArrow)    || Input.GetKey(KeyCode.T);
        this.isMovingDown = Input.GetKey(KeyCode.S)     || Input.GetKey(KeyCode.DownArrow)  || Input.GetKey(KeyCode.G);
        this.isMovingLeft = Input.GetKey(KeyCode.A)     || Input.GetKey(KeyCode.LeftArrow)  || Input.GetKey(KeyCode.F);
        this.isMovingRight = Input.GetKey(KeyCode.D)    || Input.GetKey(KeyCode.RightArrow) || Input.GetKey(KeyCode.H);

        // Either key of a pair counts, so holding opposite keys sets both flags and reaches the
        // braking branch in move.
        this.isMovingHorizontal = this.isMovingLeft || this.isMovingRight;
        this.isMovingVertical = this.isMovingUp || this.isMovingDown;
    }
}
