using UnityEngine;

/// <summary>
/// Turns four direction flags into velocity changes on an FlxMover: each axis accelerates toward
/// the pressed direction, gets a multiplied step when reversing, and brakes to zero when neither or
/// both flags are set. init must run before update, and the owner must call update each frame,
/// since Unity only calls a method named Update.
/// </summary>
public class WASDMovement : MonoBehaviour {

    public FlxMover target;
    /// <summary>
    /// Acceleration, multiplied by target.timeElapsed in move to get the per-step change.
    /// </summary>
    private float MOVE_SPEED;
    float maxSpeed;
    float changeDirectionSpeed;
    public bool isMovingUp = false;
    public bool isMovingDown = false;
    public bool isMovingRight = false;
    public bool isMovingLeft = false;

    public void init(FlxMover target, float acc = 1600, float maxSpeed = 380, float changeDirectionSpeed = 1.07f) {
        this.target = target;
        MOVE_SPEED = acc;
        this.maxSpeed = maxSpeed;
        this.changeDirectionSpeed = changeDirectionSpeed;
    }

    public void update() {
        move();
    }

    void move() {
        // With defaults, acc 1600 and a timeElapsed of 0.02 give a step of 32.
        float moveSpeed = MOVE_SPEED * target.timeElapsed;
        if (isMovingRight || isMovingLeft) {
            // Opposing keys cancel, so this branch brakes exactly like the no-key branch.
            if (isMovingRight && isMovingLeft) {
                if (target.velocity.x > 0) {
                    target.velocity.x -= moveSpeed;
                    // The clamp stops at zero instead of overshooting: 20 minus 32 gives -12,
                    // clamped to 0, and the next check then sees 0 and does nothing.
                    if (target.velocity.x < 0) target.velocity.x = 0;
                }
                if (target.velocity.x < 0) {
                    target.velocity.x += moveSpeed;
                    if (target.velocity.x > 0) target.velocity.x = 0;
                }
            }
            else {
                if (isMovingRight) {
                    // Pushing against current motion scales the step by changeDirectionSpeed, so
                    // with defaults a reversal step is 1.07 × 32 = 34.24 instead of 32.
                    if (target.velocity.x < 0)
                        target.velocity.x += changeDirectionSpeed * moveSpeed;
                    else
                        target.velocity.x += moveSpeed;
                }
                if (isMovingLeft) {
                    if (target.velocity.x > 0)
                        target.velocity.x -= changeDirectionSpeed * moveSpeed;
                    else
                        target.velocity.x -= moveSpeed;
                }

            }
        }
        else {
            if (target.velocity.x > 0) {
                target.velocity.x -= moveSpeed;
                if (target.velocity.x < 0) target.velocity.x = 0;
            }
            if (target.velocity.x < 0) {
                target.velocity.x += moveSpeed;
                if (target.velocity.x > 0) target.velocity.x = 0;
            }
        }

        if (isMovingUp || isMovingDown) {
            if (isMovingUp && isMovingDown) {
                if (target.velocity.y > 0) {
                    target.velocity.y -= moveSpeed;
                    if (target.velocity.y < 0) target.velocity.y = 0;
                }
                if (target.velocity.y < 0) {
                    target.velocity.y += moveSpeed;
                    if (target.velocity.y > 0) target.velocity.y = 0;
                }
            }
            else {
                // Up subtracts from y and down adds, so the reversal step applies when up is held
                // while y is positive.
                if (isMovingUp) {
                    if (target.velocity.y > 0) {
                        target.velocity.y -= changeDirectionSpeed * moveSpeed;
                    }
                    else
                        target.velocity.y -= moveSpeed;
                }
                if (isMovingDown) {
                    if (target.velocity.y < 0)
                        target.velocity.y += changeDirectionSpeed * moveSpeed;
                    else
                        target.velocity.y += moveSpeed;
                }

            }
        }
        else {
            if (target.velocity.y > 0) {
                target.velocity.y -= moveSpeed;
                if (target.velocity.y < 0) target.velocity.y = 0;
            }
            if (target.velocity.y < 0) {
                target.velocity.y += moveSpeed;
                if (target.velocity.y > 0) target.velocity.y = 0;
            }
        }

        // Runs after both axes are updated, passing maxSpeed to the mover.
        target.limitVelocity(maxSpeed);

    }
}
