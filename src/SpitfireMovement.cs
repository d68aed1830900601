/*
 * Steers a FlxMover from the W, A, S and D keys. init attaches a WASDMovement with scaled
 * settings; each update runs it, then maps the held keys to a wanted heading. motionAngle turns
 * toward that heading at a rate tied to how far off it is, and the mover's own angle then turns
 * toward motionAngle, so the turn happens in two stages. The was-moving flags carry the last
 * one-sided direction per axis from call to call.
 */
using UnityEngine;

public class SpitfireMovement : MonoBehaviour
{
	private WASDMovement movingBehavior;

    public FlxMover target;
    /// <summary>
    /// Scaled by 1.15 and handed to WASDMovement once in init, so changing it after init does not
    /// reach that component.
    /// </summary>
    public float maxSpeed = 280f;

	/// <summary>
	/// Last direction held without its opposite on each axis; they change only while such a key is
	/// held, so they persist after keys are released.
	/// </summary>
	private bool wasMovingUp;
	private bool wasMovingDown;
	private bool wasMovingLeft;
	private bool wasMovingRight;

	private bool isShooting;

	/// <summary>
	/// Current heading in degrees, 0 right, 90 down, 180 left, 270 up; it keeps its value whenever
	/// no heading is chosen.
	/// </summary>
	private float motionAngle;

	public void init(FlxMover target)
	{
		this.target = target;
		float scale = 1.15f;
		
		movingBehavior = this.gameObject.AddComponent<WASDMovement>() as WASDMovement;
		// With scale 1.15 this passes 1840, 322 and about 1.23.
		movingBehavior.init(target, 1600f * scale, maxSpeed * scale, 1.07f * scale);
	}
    
    public void update()
    {
		movingBehavior.update();

		UpdateMotionAndRotate();

		target.angle = target.rotateTowardAngle(target.angle, motionAngle, 540f);
    }

	void UpdateMotionAndRotate()
	{
		bool isMovingLeft = Input.GetKey(KeyCode.A);
		bool isMovingRight = Input.GetKey(KeyCode.D);
		bool isMovingUp = Input.GetKey(KeyCode.W);
		bool isMovingDown = Input.GetKey(KeyCode.S);
		
		movingBehavior.isMovingLeft = isMovingLeft;
		movingBehavior.isMovingRight = isMovingRight;
		movingBehavior.isMovingUp = isMovingUp;
		movingBehavior.isMovingDown = isMovingDown;

		float ERROR = -1f; // error
		float STRAIGHT_UP = 270f;
		float STRAIGHT_DOWN = 90f;
		float STRAIGHT_LEFT = 180f;
		float STRAIGHT_RIGHT = 0f;
		
		float UP_LEFT = (STRAIGHT_UP + STRAIGHT_LEFT) / 2f;
		// Averaging 270 and 0 would give 135, so 45 is added instead to reach 315; the other
		// diagonals average to 225, 135 and 45.
		float UP_RIGHT = (STRAIGHT_UP + 45f);
		float DOWN_LEFT = (STRAIGHT_DOWN + STRAIGHT_LEFT) / 2f;
		float DOWN_RIGHT = (STRAIGHT_DOWN + STRAIGHT_RIGHT) / 2f;

		// ERROR stays when no key, all four keys, or only an opposing pair is held, and then
		// motionAngle and the was-moving flags are left untouched. With three keys the opposing
		// pair cancels and the odd key wins.
		float newMotionAngle = ERROR;
		
		if (isMovingLeft && isMovingRight && isMovingUp && isMovingDown)
		{
			newMotionAngle = ERROR;
		}
		else if (isMovingLeft && isMovingRight && isMovingUp)
		{
			newMotionAngle = STRAIGHT_UP;
		}
		else if (isMovingLeft && isMovingRight && isMovingDown)
		{
			newMotionAngle = STRAIGHT_DOWN;
		}
		else if (isMovingUp && isMovingDown && isMovingRight)
		{
			newMotionAngle = STRAIGHT_RIGHT;
		}
		else if (isMovingUp && isMovingDown && isMovingLeft)
		{
			newMotionAngle = STRAIGHT_LEFT;
		}
		else if (isMovingUp && isMovingLeft)
		{
			newMotionAngle = UP_LEFT;
		}
		else if (isMovingUp && isMovingRight)
		{
			newMotionAngle = UP_RIGHT;
		}
		else if (isMovingUp && isMovingDown)
		{
			newMotionAngle = ERROR;
		}
		else if (isMovingDown && isMovingLeft)
		{
			newMotionAngle = DOWN_LEFT;
		}
		else if (isMovingDown && isMovingRight)
		{
			newMotionAngle = DOWN_RIGHT;
		}
		else if (isMovingLeft && isMovingRight)
		{
			newMotionAngle = ERROR;
		}
		else if (isMovingUp)
		{
			newMotionAngle = STRAIGHT_UP;
		}
		else if (isMovingDown)
		{
			newMotionAngle = STRAIGHT_DOWN;
		}
		else if (isMovingLeft)
		{
			newMotionAngle = STRAIGHT_LEFT;
		}
		else if (isMovingRight)
		{
			newMotionAngle = STRAIGHT_RIGHT;
		}

		// rotate speed modifications
		float maxAngularSpeed = 616f;
		
		if (newMotionAngle != ERROR)
		{
			int roundedMotionAngle = Mathf.RoundToInt(motionAngle);
			
			// On a multiple of 45 the heading is nudged 3 degrees by the previous direction; for
			// example at 270 with wasMovingUp set, pressing A alone gives 267 before turning
			// toward 180.
			if ((roundedMotionAngle % 45) == 0)
			{
				if (isMovingLeft && !isMovingRight)
				{
					if (wasMovingUp)
					{
						motionAngle -= 3f;
					}
					if (wasMovingDown)
					{
						motionAngle += 3f;
					}
				}
				
				if (isMovingRight && !isMovingLeft)
				{
					
					if (wasMovingUp)
					{
						motionAngle += 3f;
					}
					if (wasMovingDown)
					{
						motionAngle -= 3f;
					}
				}
				
				if (isMovingUp && !isMovingDown)
				{
					if (wasMovingLeft)
					{
						motionAngle += 3f;
					}
					if (wasMovingRight)
					{
						motionAngle -= 3f;
					}
				}
				
				if (isMovingDown && !isMovingUp)
				{
					if (wasMovingLeft)
					{
						motionAngle -= 3f;
					}
					if (wasMovingRight)
					{
						motionAngle += 3f;
					}
				}
			}
			
			// mod angle to 0..360 because it breaks otherwise
			motionAngle = motionAngle % 360f;
			// A C# remainder keeps the sign of the left side, so a nudge below zero such as -3
			// stays -3 here.
			maxAngularSpeed *= PH.scaleclamp(PH.getSmallerAngleDifference(motionAngle, newMotionAngle), 15f, 180f, 0.5f, 1f);
			
			motionAngle = target.rotateTowardAngle(motionAngle, newMotionAngle, maxAngularSpeed);
			
			if (isMovingUp && !isMovingDown)
			{
				wasMovingUp = true;
				wasMovingDown = false;
			}
			if (isMovingDown && !isMovingUp)
			{
				wasMovingDown = true;
				wasMovingUp = false;
			}
			if (isMovingLeft && !isMovingRight)
			{
				wasMovingLeft = true;
				wasMovingRight = false;
			}
			if (isMovingRight && !isMovingLeft)
			{
				wasMovingRight = true;
				wasMovingLeft = false;
			}
		}

	}
}
