using UnityEngine;
using System.Linq;
using AdvancedInspector;


/// <summary>
/// Moving game object: integrates velocity, angular velocity and damage each update, and maps game
/// coordinates to the transform through camera scroll, shake and upscale.
/// </summary>
[AdvancedInspector]
public class FlxMover : FlxBasic
{
    public bool moves = true;
    [Inspect]
    [GroupAttribute("Motion")]
    public Point acceleration = new Point(0, 0);
    [GroupAttribute("Motion")]
    [Inspect]
    public static Point drag = new Point(0, 0);
    [GroupAttribute("Motion")]
    [Inspect]
    public Point maxVelocity = new Point(10000f, 10000f);
    public float mass = 1;
    [GroupAttribute("Motion")]
    [Inspect]
    public Point velocity = new Point(0, 0);
    public bool antialiasing = true;
    public float movedX, movedY;
    [GroupAttribute("Motion")]
    [Inspect]
    public float speed;
    [GroupAttribute("Motion")]
    [Inspect]
    public float direction
    {
        get
        {
            // Returns a whole number when the value lies within 0.01 of one. For a negative value
            // the remainder is negative, so it is always below .01 and the value is always
            // rounded.
            float modded = _direction % 1; // fix for floating point inaccuracies 
            if (modded < .01f)
                return UMath.round(_direction);
            else if (modded > .99f)
                return UMath.round(_direction);
            else
                return _direction;
        }
        set
        {
            _direction = value;
        }
    }

    public Point frictionStrength;

    private float _direction;
    public bool isBullet, isPlayerBullet;
    protected int startState = 0;

    public virtual float width
    {
        get
        {
            return _width;
        }
        set
        {
            // Stored sizes are divided by UPSCALE, so makeRect multiplies by it first to keep the
            // size given in game units.
            if (adjustPositionWithUpscale)
                _width = value / FlxG.UPSCALE;
            else
                _width = value;
            // The half size is cached here and used by _x/_y and the position setters.
            _widthCenter = _width * .5f;
        }
    }

    public virtual float height
    {
        get
        {
            return _height;
        }
        set
        {
            if (adjustPositionWithUpscale)
                _height = value / FlxG.UPSCALE;
            else
                _height = value;
            _heightCenter = _height * .5f;
        }
    }

    /// <summary>
    /// Half of the smaller and the larger scaled side, for example 40x20 at scale 1 gives 10 and
    /// 20.
    /// </summary>
    public float radius_min { get { return Mathf.Min(width * scaleX * .5f, height * scaleY * .5f); } }
    public float radius_max { get { return Mathf.Max(width * scaleX * .5f, height * scaleY * .5f); } }

    public void makeRect(float width, float height)
    {
        this.width = width * FlxG.UPSCALE;
        this.height = height * FlxG.UPSCALE;
    }

    [GroupAttribute("Mask")]
    [Inspect]
    public Polygon mask;
    [GroupAttribute("Mask")]
    [Inspect]
    public bool alwaysCollides;
    public bool drawDots;

    public bool immovable;

    public bool forceComplexRender;
    /**
	 * How bouncy is this object?  Only affects collisions.  Default value is 0, or "not bouncy at all."
	 */
    public float elasticity;
    [Inspect]
    [GroupAttribute("Motion")]
    public float angularVelocity;
    [GroupAttribute("Motion")]
    [Inspect]
    public float angularAcceleration;
    [Inspect]
    [GroupAttribute("Motion")]
    public float angularDrag;
    [GroupAttribute("Motion")]
    [Inspect]
    public float maxAngular = 10000f;

    [Inspect]
    [GroupAttribute("Health")]
    public float health = 1f;

    protected Point _point;

    public int touching = NONE;
    public int wasTouching = NONE;
    public int allowCollisions = ANY;

    private float _maskScale = 1f;
    [Inspect]
    [GroupAttribute("Mask")]
    public float maskScale
    {
        get
        {
            return _maskScale;
        }
        set
        {
            _maskScale = value;
            // Keeps an existing mask in step with the new scale.
            if (mask != null)
                mask.size = _maskScale;
        }
    }


    #region Directions
    /// <summary>
    /// Direction bit flags meant to be combined with |. Each lies in its own hex digit, for example
    /// LEFT | UP is 0x0101.
    /// </summary>
    public static int LEFT = 0x0001,
        RIGHT = 0x0010,
        UP = 0x0100,
        DOWN = 0x1000,
        NONE = 0,
        CEILING = UP, FLOOR = DOWN,
        WALL = LEFT | RIGHT,
        ANY = LEFT | RIGHT | UP | DOWN;
    #endregion

    public static float SEPARATE_BIAS = 4f;

    private static float smallestVelocity = .0001f;
    private static float smallestVelocityNegative = -smallestVelocity;

    #region velocity calculations
    /// <summary>
    /// One shared Point is reused and returned by every call, so callers must copy the result
    /// before calling again.
    /// </summary>
    protected static Point velocityCV = new Point();
    /// <param name="direction">the angle of the velocity</param>
    public static Point computeVelocity(float speed, float direction)
    {
        velocityCV.x = speed * Mathf.Cos(direction * Mathf.PI / 180f);
        velocityCV.y = speed * Mathf.Sin(direction * Mathf.PI / 180f);
        return velocityCV;
    }
    #endregion

    #region Initialization


    public void Construct(int x = 0, int y = 0)
    {
        base.Construct();
        collisionType = FlxCollisionType.NONE;
        renderer = gameObject.GetComponent<SpriteRenderer>();
        setInitialSizeAndOrigin();

        initVars();
        // Zero means "leave the position unchanged", so a position of exactly 0 cannot be set
        // through this call.
        if (x != 0)
            this.x = x;
        if (y != 0)
            this.y = y;
    }

    /// <summary>
    /// Gets the width, heigh, and origin based upon the sprite size/pivot
    /// </summary>
    public virtual void setInitialSizeAndOrigin()
    {
        if (renderer != null && renderer.sprite != null)
        {
            // Divided by localScale to get the size of the unscaled sprite.
            width = renderer.bounds.size.x / transform.localScale.x;
            height = renderer.bounds.size.y / transform.localScale.y;
        }
        updateOrigin();
    }

    protected void updateOrigin()
    {
        if (renderer != null && renderer.sprite != null)
        {
            // Origin and pivot are both measured from the far edge of the bounds, not from the
            // sprite's own pivot corner.
            pivotX = originX = width - renderer.sprite.pivot.x / FlxG.UPSCALE; // originX = pivotX = bounds.max.x - pivot.x
            pivotY = originY = height - renderer.sprite.pivot.y / FlxG.UPSCALE; // originY = pivotY = bounds.max.y - pivot.y
            recalculatePositionFlag = true;
        }
    }

    #endregion Initialization



    private float lastTransformX = UMath.Infinity;
    private float lastTransformY = UMath.Infinity;
    protected bool recalculatePositionFlag,
        recalculateXPositionFlag,
        recalculateYPositionFlag,
        recalculateYPositionFirst;
    public float shakeFactor = 1f;
    [GroupAttribute("Camera")]
    [Inspect]
    public bool adjustPositionWithUpscale = true;

    protected Point temp1 = new Point();
    protected Point temp2 = new Point();
	[GroupAttribute("Camera")]
	[Inspect]
    public bool shakesOpposite = true;
	[Inspect]
	[GroupAttribute("Camera")]
	public bool keepInBoundsOnShake;

	bool calculatedPositionsFromScrollChangeFlag;

    private void addMovementInLastFrame()
    {
        if (movedX != 0)
        {
            x += movedX;
            movedX = 0;
        }
        if (movedY != 0)
        {
            y += movedY;
            movedY = 0;
        }
    }

    public override void draw()
    {
        // A scroll change that update did not already handle still forces a full reposition before
        // drawing.
        if (camera.scrollChanged && !calculatedPositionsFromScrollChangeFlag)
            recalculatePositionFlag = true;

        base.draw();
        addMovementInLastFrame();
        recalculatePositions();
		// Cleared every draw, so the next scroll change is handled again.
		calculatedPositionsFromScrollChangeFlag = false;
    }


    public override void update()
    {
        if (camera.scrollChanged)
        {
            recalculatePositionFlag = true;
			// Tells draw this scroll change has already been turned into a reposition.
			calculatedPositionsFromScrollChangeFlag = true;
        }

        base.update();
        if (moves)
        {
            if (angularVelocity != 0)
            {
                recalculatePositionFlag = true;
                float vdelta;
                float elapsed = motionMultiplier * timeElapsed;
                // Same half-step scheme as updateMotion: angle advances by the mean of old and new
                // angular velocity.
                vdelta = .5f * (UMath.computeVelocity(angularVelocity, angularAcceleration, angularDrag, maxAngular, timeElapsed) - angularVelocity);
                angularVelocity += vdelta;
                angle += angularVelocity * elapsed;
                angularVelocity += vdelta;
            }

            if (velocity.x != 0 || velocity.y != 0)
                updateMotion();
        }
        addMovementInLastFrame();

        wasTouching = touching;
        touching = NONE;

        recalculatePositions();
    }

    /// <summary>
    /// Setting x or y to itself reruns the setters, which rebuild the transform from the current
    /// origin, pivot, scale, angle, camera and shake.
    /// </summary>
    private void recalculatePositions()
    {
        // A full recalculation also covers both single-axis requests, so those flags are cleared.
        if (recalculatePositionFlag)
        {
            x = x;
            y = y;
            recalculatePositionFlag = false;
            recalculateXPositionFlag = recalculateYPositionFlag = false;
        }

        // After a scaleY change, y is rebuilt before x.
        if (!recalculateYPositionFirst)
        {
            if (recalculateXPositionFlag)
            {
                x = x;
                recalculateXPositionFlag = false;
            }

            if (recalculateYPositionFlag)
            {
                y = y;
                recalculateYPositionFlag = false;
            }
        }
        else
        {
            // The y setter reads __x, and the x setter does not read __y, so the order changes
            // which values the y transform is built from.
            if (recalculateYPositionFlag)
            {
                y = y;
                recalculateYPositionFlag = false;
            }

            if (recalculateXPositionFlag)
            {
                x = x;
                recalculateXPositionFlag = false;
            }

            recalculateYPositionFirst = false;
        }
    }


    #region Screen Position
    private float _originX, _originY;
    private float _offsetX, _offsetY;
    private float _pivotX, _pivotY;
    private float _width, _widthCenter, _height, _heightCenter;
    private float pivotOffX, pivotOffY;

    /// <summary>
    /// X position, in game units
    /// </summary>
    protected float __x, __y;

    [Inspect]
    public virtual float x
    {
        get
        {
            return __x;
        }
        set
        {

            // If something else moved the transform since this setter last ran, that displacement
            // is carried into the new logical x instead of being lost.
            if (lastTransformX != UMath.Infinity)
                value += transform.position.x - lastTransformX;

            float angledOrigX = (originX - _widthCenter) * (1 - scaleX);
            float angledOrigY = (originY - _heightCenter) * (1 - scaleY);

            temp1.set();
            temp2.set();
            PH.rotatePoint(0, 0, _widthCenter, _heightCenter, angle, temp1);
            PH.rotatePoint(0, 0, originX, originY, angle, temp2);

            // Shifts the transform so rotation and scale about the origin do not move the object's
            // logical top-left corner.
            float px = -(temp1.x - temp2.x)  + lengthdir_x(angledOrigX, angle);
            float shakeX = FlxG.camera._fxShakeOffsetX * shakeFactor;
            if (!shakesOpposite)
                shakeX *= -1;
            px -= shakeX * scrollFactorX;
            px -= FlxG.camera.scrollX * scrollFactorX;

            // The transform stores x times UPSCALE: p is the extra amount added on top of newx, so
            // with UPSCALE 2 and newx 50, p is 50 and the transform x is 100.
            float newx = value - offsetX + pivotX + px;
            float p = adjustPositionWithUpscale ? newx * FlxG.UPSCALE - newx : 0;
            transform.position = new Vector3(newx + p, transform.position.y, transform.position.z);
            // Reads back from the transform so __x matches what was actually applied.
            __x = transform.position.x + offsetX - pivotX - px - p;

            lastTransformX = transform.position.x;
        }
    }

    /// <summary>
    /// Y position, in game units
    /// </summary>
    [Inspect]
    public virtual float y
    {
        get
        {
            return __y;
        }
        set
        {
            // Y is flipped between game and world space, so an outside transform move is applied
            // with the sign reversed compared with x.
            if (lastTransformY != UMath.Infinity)
                value += lastTransformY - transform.position.y;

            float angledOrigX = (originX - _widthCenter) * (1 - scaleX);
            float angledOrigY = (originY - _heightCenter) * (1 - scaleY);

            temp1.set();
            temp2.set();
            PH.rotatePoint(__x, __y, __x + _widthCenter, __y + _heightCenter, angle, temp1);
            PH.rotatePoint(__x, __y, __x + originX, __y + originY, angle, temp2);

            float py = -(temp1.y - temp2.y) + lengthdir_y(angledOrigX, angle) + lengthdir_y(angledOrigY, angle);
            // When rotation gives no vertical correction, the scale term about the origin is used
            // on its own.
            if (py == 0 || UMath.floatsEqual(py, 0, .001f))
                py = angledOrigY;

            float shakeY = FlxG.camera._fxShakeOffsetY;
            if (!scrollsWithCamera)
                shakeY *= -1;
            float sy = FlxG.camera.scrollY + shakeY;

            py += -(sy * scrollFactorY);
            // Game y grows downward and world y grows upward; the flip is made about a fixed 580
            // before upscaling.
            float newy = 580 - (value - offsetY + pivotY + py);
            float p = newy * FlxG.UPSCALE - newy;
            if (!adjustPositionWithUpscale)
                p = 0;

            transform.position = new Vector3(transform.position.x, newy + p, transform.position.z);
            // Inverse of the mapping above, so __y holds the logical y that was actually applied.
            __y = 580 - transform.position.y + offsetY - pivotY - py + p;
            lastTransformY = transform.position.y;
        }
    }

    /// <summary>
    /// An offset, in game units, that is used only for the X component when rendering
    /// </summary>
    [Inspect]
    public float offsetX
    {
        get
        {
            return _offsetX;
        }
        set
        {
            _offsetX = value;
            recalculateXPositionFlag = true;
        }
    }


    [Inspect]
    public float offsetY
    {
        get
        {
            return _offsetY;
        }
        set
        {
            _offsetY = value;
            recalculateYPositionFlag = true;
        }
    }

    /// <summary>
    /// the origin, in game units
    /// </summary>
    [Inspect]
    public float originX
    {
        get
        {
            return _originX;
        }
        set
        {
            _originX = value;
            recalculateXPositionFlag = true;
        }
    }


    [Inspect]
    public float originY
    {
        get
        {
            return _originY;
        }
        set
        {
            _originY = value;
            recalculateYPositionFlag = true;
        }
    }

    [Inspect]
    public float pivotX
    {
        get
        {
            return _pivotX;
        }
        set
        {
            _pivotX = value;
            recalculateXPositionFlag = true;
        }
    }


    [Inspect]
    public float pivotY
    {
        get
        {
            return _pivotY;
        }
        set
        {
            _pivotY = value;
            recalculateYPositionFlag = true;
        }
    }

    public override float scrollFactorX
    {
        get
        {
            return _scrollFactorX;
        }
        set
        {
            _scrollFactorX = value;
        }
    }


    [Inspect]
    [GroupAttribute("Camera")]
    public override float scrollFactorY
    {
        get
        {
            return _scrollFactorY;
        }
        set
        {
            _scrollFactorY = value;
        }
    }


    /// <summary>
    /// the scaleX of the object image
    /// </summary>
    [Inspect]
    public float scaleX
    {
        get { return transform.localScale.x; }
        set
        {
            transform.localScale = new Vector3(value, transform.localScale.y, transform.localScale.z);

            recalculateXPositionFlag = true;
            recalculateYPositionFlag = true;
        }
    }

    /// <summary>
    /// the scaleY of the object image
    /// </summary>
    [Inspect]
    public float scaleY
    {
        get { return transform.localScale.y; }
        set
        {
            transform.localScale = new Vector3(transform.localScale.x, value, transform.localScale.z);

            recalculateXPositionFlag = true;
            recalculateYPositionFlag = true;
            recalculateYPositionFirst = true;
        }
    }

    private float _angle;
    /// <summary>
    /// the angle of rotation of the object image
    /// </summary>
    [Inspect]
    public float angle
    {
        get { return _angle; }
        set
        {
            _angle = value;

            // Unity turns counter-clockwise for a positive z, so the angle is negated to make the
            // on-screen turn clockwise.
            transform.localEulerAngles = new Vector3(0, 0, 360 - value % 360);
            if (!skipPositionChangeAfterAngleSet)
                recalculatePositionFlag = true;
        }
    }

	bool skipPositionChangeAfterAngleSet = true;
    /// <summary>
    /// sets the scaleX and scaleY to the value, or retrieves the scaleX, which is equal to scaleY
    /// </summary>
    public virtual float scale
    {
        get { return scaleX; }
        set { scaleX = scaleY = value; }
    }



    /// <summary>
    /// Centre coordinates: setting _x moves the object so that its centre lands on the given value.
    /// </summary>
    public virtual float _x
    {
        get
        {
            return x + _widthCenter;
        }
        set
        {
            x = value - _widthCenter;
        }
    }

    public virtual float _y
    {
        get
        {
            return y + _heightCenter;
        }
        set
        {
            y = value - _heightCenter;
        }
    }

    private Point screenPoint;

    /// <summary>
    /// Determines if this object is on the screen
    /// </summary>
    /// <param name="isOrig">whether or not we are using the original screen width, or the screen width currently</param>
    public bool simpleOnScreen(bool isOrig = true, int dist = 0)
    {
        // Both axes are tested against FlxG.height, and isOrig is not used.
        if (x + width > dist && x < FlxG.height - dist &&
            y + height > dist && y < FlxG.height - dist)
        {
            return true;
        }
        return false;
    }

    /// <param name="point">current point is recycled if point value is not null</param>
    /// <param name="camera">the camera used to get the point on the screen. Defaults to FlxG.camera if not specified</param>
    public Point getScreenXY(Point point = null, FlxCamera camera = null)
    {
        if (point == null)
        {
            if (screenPoint == null)
                screenPoint = new Point();
            point = screenPoint;
        }
        if (camera == null)
            camera = FlxG.camera;

        // When no point is passed, a Point owned by this object is filled and returned, so the
        // next call overwrites it.
        return point.set
        (
        x - camera.scrollX * scrollFactorX,
        y - camera.scrollY * scrollFactorY
        );
    }

    public float screenX
    {
        get
        {
            return x - camera.scrollX * scrollFactorX;
        }
        set
        {
            x = value + camera.scrollX * scrollFactorX;
        }
    }

    public float screenY
    {
        get
        {
            return y - camera.scrollY * scrollFactorY;
        }
        set
        {
            y = value + camera.scrollY * scrollFactorY;
        }
    }

    public float screenMidX
    {
        get
        {
            return _x - camera.scrollX * scrollFactorX;
        }
    }

    public float screenMidY
    {
        get
        {
            return _y - camera.scrollY * scrollFactorY;
        }
    }
    public virtual bool onScreen(FlxCamera camera = null, int dist = 0, bool isOrig = true)
    {
        return simpleOnScreen(isOrig, dist);
    }

    /// <param name="isOrig">whether or not we are using the original screen width, or the screen width currently</param>
    public bool isPointOnScreen(Point point, FlxCamera camera = null, int dist = 0, bool isOrig = true)
    {
        if (camera == null)
            camera = FlxG.camera;

        float screenWidth = gameSize.x;
        float screenHeight = gameSize.y;

        if (isOrig)
        {
            screenWidth = camera.width;
            screenHeight = camera.height;
        }

        return point.x >= dist && point.x <= screenWidth - dist &&
            point.y >= dist && point.y <= screenHeight - dist;
    }

    /// <param name="camera">The camera used to get the object's coordinates upon the screen. Defaults to FlxG.camera if not specified</param>
    public bool overlaps(FlxMover _object, bool InScreenSpace = false, FlxCamera camera = null)
    {
        if (!InScreenSpace)
        {
            // Uses the unscaled width and height; scale and rotation are ignored.
            return (_object.x + _object.width > x) && (_object.x < x + width) && (_object.y + _object.height > y) && (_object.y < y + height);
        }

        if (camera == null)
        {
            camera = FlxG.camera;
        }
        Point objectScreenPos = _object.getScreenXY(null, camera);
        getScreenXY(_point, camera);
        return (objectScreenPos.x + _object.width > _point.x) && (objectScreenPos.x < _point.x + width) && (objectScreenPos.y + _object.height > _point.y) && (objectScreenPos.y < _point.y + height);
    }

    public virtual bool overlapsPoint(Point point, bool InScreenSpace = false, FlxCamera camera = null, bool ignoreScale = false)
    {
        if (!InScreenSpace)
            return point.x > x && point.x < x + width && point.y > y && point.y < y + height;

        if (camera == null)
        {
            camera = FlxG.camera;
        }
        // The scroll is removed with a factor of 1, while the object's own screen position uses
        // its scroll factors.
        float pointX = point.x - camera.scrollX;
        float pointY = point.y - camera.scrollY;

        getScreenXY(_point, camera);
        return (pointX > _point.x) && (pointX < _point.x + width) && (pointY > _point.y) && (pointY < _point.y + height);
    }
    #endregion

    #region motion and velocity
    /// <summary>
    /// Calculates the distance from this object to the given point.
    /// </summary>
    /// <returns>The float distance between this object and the given point</returns>
    public float distanceTo(float targetX, float targetY)
    {
        return UMath.sqrt((targetX - _x) * (targetX - _x) + (targetY - _y) * (targetY - _y));
    }


    public void motion_add(float addSpeed, float addDir)
    {
        velocity.x = velocity.x + addSpeed * UMath.cos(PH.DEG_TO_RAD * addDir);
        velocity.y = velocity.y + addSpeed * UMath.sin(PH.DEG_TO_RAD * addDir);
    }

    public void motion_multi(float multAmount = 10, float targetDir = 0)
    {
        float xx, yy, xxm, yym;

        float currentSpeed = totalVelocity();
        float currentDirection = getDirection();

        xx = UMath.cos(currentDirection * UMath.PI / 180) * currentSpeed;
        yy = UMath.sin(currentDirection * UMath.PI / 180) * currentSpeed;
        xxm = UMath.cos(targetDir * UMath.PI / 180) * multAmount;
        yym = UMath.sin(targetDir * UMath.PI / 180) * multAmount;

        var x = xx + xxm;
        var y = yy + yym;

        float t_speed = UMath.sqrt((x * x) + (y * y));
        float t_dir = UMath.atan2(y, x) * 180 / UMath.PI;


        direction = t_dir;
        setVelocity(t_speed, t_dir);
    }

    /// <summary>
    /// Technical name is "direction", since speed is sort of a scaleY.
    /// But this is basically the angle of the velocity vector
    /// </summary>
    public virtual void setVelocity(float speed, float direction)
    {
        velocity.x = speed * UMath.cos(direction * PH.DEG_TO_RAD);
        velocity.y = speed * UMath.sin(direction * PH.DEG_TO_RAD);
    }

    /// <summary>
    /// Limits the velocity, if it's too high.
    /// </summary>
    public void limitVelocity(float limitVel)
    {
        float currentVelocity = totalVelocity();
        if (currentVelocity > limitVel)
        {
            // The velocity is divided by the square of the ratio, so it drops below the limit. For
            // example, at speed 20 with limit 10, the ratio is 2, the divisor 4, and the result 5.
            float vel = currentVelocity / limitVel;
            vel *= vel;
            velocity.x /= vel;
            velocity.y /= vel;
        }
    }

    /// <summary>
    /// The "speed", which is the sqrt(x^2 + y^2) of the "velocity" vector
    /// </summary>
    public float totalVelocity()
    {
        return PH.totalVelocity(velocity);
    }


    /// <summary>
    /// Gets the direction, which is more commonly known as the angle of the velocity vector.
    /// </summary>
    public float getDirection()
    {
        return PH.getDirection(velocity);
    }

    /// <summary>
    /// Sets the direction, which is more commonly known as the angle of the velocity vector.
    /// </summary>
    public void setDirection(float direction)
    {
        setVelocity(totalVelocity(), direction);
    }

    public void frictionVelocity(Point value)
    {
        if (velocity.x > 0)
        {
            // Removes a share of the current speed that grows with time, and clamps at zero so the
            // sign never flips.
            velocity.x -= UMath.abs(velocity.x) * value.x * timeElapsed;
            if (velocity.x < 0)
                velocity.x = 0;
        }
        else if (velocity.x < 0)
        {
            velocity.x += UMath.abs(velocity.x) * value.x * timeElapsed;
            if (velocity.x > 0)
                velocity.x = 0;
        }

        if (velocity.y > 0)
        {
            velocity.y -= UMath.abs(velocity.y) * value.y * timeElapsed;
            if (velocity.y < 0)
                velocity.y = 0;
        }
        else if (velocity.y < 0)
        {
            velocity.y += UMath.abs(velocity.y) * value.y * timeElapsed;
            if (velocity.y > 0)
                velocity.y = 0;
        }
    }

    protected float distanceToPlayer()
    {
        return distanceTo(player._x, player._y);
    }

    #endregion

    #region angle
    public virtual float rotateTowardAngle(float curAngle, float wantedAngle, float rotSpeed = 1500f)
    {
        curAngle = PH.normalizeAngle(curAngle);
        wantedAngle = PH.normalizeAngle(wantedAngle);

        if (UMath.floatsEqual(curAngle, wantedAngle, .001f))
            return curAngle;

        // When the gap is 180 or more, 360 is added to the lower angle so the arithmetic works
        // across the 0/360 seam.
        if (UMath.abs(curAngle - wantedAngle) >= 180)
        {
            if (curAngle > wantedAngle)
                wantedAngle += 360;
            else
                curAngle += 360;
        }


        bool isCurAngleGreaterThanWantedAngle = curAngle > wantedAngle;


        float angle1, angle2;
        if (wantedAngle > curAngle)
        {
            angle1 = wantedAngle - curAngle;
            angle2 = 360f - angle1;

            //if rotating clockwise is closer
            if (angle1 < angle2)
                curAngle += rotSpeed * timeElapsed;
            else // counter clockwise
                curAngle -= rotSpeed * timeElapsed;
        }
        else
        {
            angle1 = curAngle - wantedAngle;
            angle2 = 360f - angle1;

            //if rotating clockwise is closer
            if (angle1 < angle2)
                curAngle -= rotSpeed * timeElapsed;
            else // counter clockwise
                curAngle += rotSpeed * timeElapsed;
        }

        // If the step passed the target, the greater/less relation flips; the target is then
        // returned instead of overshooting.
        if (isCurAngleGreaterThanWantedAngle == curAngle > wantedAngle)
        {
            return PH.normalizeAngle(curAngle);
        }
        else
            return PH.normalizeAngle(wantedAngle);
    }

    public float angleTowardsPlayer()
    {
        return angleTowards(player._x, player._y);
    }
    public float angleTowardsMiddleOfScreen()
    {
        return angleTowards(gameSize.x / 2, gameSize.y / 2);
    }
    public float angleTowardsMiddleOfRoom()
    {
        return angleTowards(roomSize.x / 2, roomSize.y / 2);
    }

    /// <param name="targetX">the ending x position used to calculate the destination angle</param>
    /// <param name="targetY">the ending y position used to calculate the destination angle</param>
    public float angleTowards(float targetX, float targetY)
    {
        return PH.angleTowards(targetX, targetY, _x, _y);
    }


    public void normalizeAngle()
    {
        angle = PH.normalizeAngle(angle);
    }
    #endregion angle

    public virtual void keepInStage(float leftX = 0, float rightX = 0, float upY = 0, float downY = 0)
    {
        if (_x < gamePos.x + leftX)
        {
            // Pushed 0.1 inside the bound so the same check does not fire again on the next frame.
            _x = gamePos.x + .1f + leftX;
            velocity.x = 0;
        }
        if (_y < gamePos.y + upY)
        {
            _y = gamePos.y + .1f + upY;
            velocity.y = 0;
        }

        // The lower bounds use gamePos and the upper bounds use roomSize.
        if (_x > roomSize.x - rightX)
        {
            _x = roomSize.x - .1f - rightX;
            velocity.x = 0;
        }


        if (_y > roomSize.y - downY)
        {
            _y = roomSize.y - .1f - downY;
            velocity.y = 0;
        }
    }

    /// <summary>
    /// "Resets" this sprite object, basically calling revive(), getting rid of flickering, opacity changes, and the points don't matter
    /// </summary>
    public override void reset()
    {
        base.reset();
        int X = 0, Y = 0;
        revive();
        touching = NONE;
        wasTouching = NONE;
        setPosition(X, Y);
        recalculatePositionFlag = true;
        velocity.set();
    }

    #region Motion Multiplier
    public float motionMultiplier = 1f;
    #endregion

    /// <summary>
    /// Prepares all the primary vars for this class
    /// </summary>
    protected void initVars()
    {
        collisionType = FlxCollisionType.OBJECT;
        _point = new Point();
    }

    #region Update/Draw
    public bool moving;


    /// <summary>
    /// Override this for custom updating. 
    /// The benefit of this function is that it takes the elapsed time into consideration
    /// </summary>
    protected virtual void updateMotion()
    {
        float vdelta, deltaY, deltaX;
        float elapsed = motionMultiplier * timeElapsed;
        // The angle setter does not flag a full position recalculation while this flag is true, so
        // angle changes made during integration do not trigger one.
        skipPositionChangeAfterAngleSet = true;
        // Half-step integration: half of the velocity change is applied before the position delta
        // is taken and half after, so the move uses the average of old and new velocity.
        vdelta = .5f * (UMath.computeVelocity(velocity.x, acceleration.x, drag.x, maxVelocity.x, timeElapsed) - velocity.x);
        velocity.x += vdelta;
        deltaX = velocity.x * elapsed;
        velocity.x += vdelta;
        vdelta = .5f * (UMath.computeVelocity(velocity.y, acceleration.y, drag.y, maxVelocity.y, timeElapsed) - velocity.y);
        velocity.y += vdelta;
        deltaY = velocity.y * elapsed;
        velocity.y += vdelta;

        // From here on, setting the angle flags a full position recalculation again.
        skipPositionChangeAfterAngleSet = false;

        updatePosition(deltaX, deltaY);
    }

    protected virtual void updatePosition(float deltaX, float deltaY)
    {
        x += deltaX;
        y += deltaY;
    }
    #endregion Update

    #region Damage
    protected float EXTRA_SMALL_DMG_20 = 10f, SMALL_DAMAGE_30 = 20f, MEDIUM_DAMAGE_40 = 33f, BIG_DAMAGE_50 = 50f, EXTRA_BIG_DAMAGE_60 = 75f;

    public virtual void hurt(float Damage)
    {
        health -= Damage;
        if (health <= 0)
            kill();
    }
    #endregion 

    /// <summary>
    /// Destroys object
    /// </summary>
    public override void destroy()
    {
        base.destroy();
        velocity = null;
        acceleration = null;
        maxVelocity = null;
        _point = null;
    }


    #region Angle
    /// <summary>
    /// Creates a mask for this object, used for more accurate overlap collision between objects
    /// </summary>
    public void createMask()
    {
        mask = new Polygon(this, null, maskScale, true);
    }

    /// <summary>
    /// Checks whether the masks of this object and the other object overlap, creating the masks if needed
    /// </summary>
    public virtual bool SATOverlap(FlxMover otherObject)
    {
        // Dead or immortal objects never collide; that check runs before any mask is created.
        if (!exists || immortal || !otherObject.exists || otherObject.immortal)
            return false;

        if (mask == null)
        {
            mask = new Polygon(this, null, maskScale, true, 0f);
            mask.drawDots = drawDots;
        }
        if (otherObject.mask == null)
        {
            otherObject.mask = new Polygon(otherObject, null, otherObject.maskScale, true, 0f);
            if (otherObject.drawDots)
                otherObject.mask.drawDots = otherObject.drawDots;
        }

        // Broad check: the exact polygon test runs only when the centres are closer than the
        // diagonal of the two combined boxes, unless either side sets alwaysCollides.
        if (alwaysCollides || otherObject.alwaysCollides ||
            PH.distance(_x, _y, otherObject._x, otherObject._y) <= UMath.sqrt(UMath.pow(height + otherObject.height, 2) + UMath.pow(width + otherObject.width, 2)))
        {
            return PH.checkOverlapBetweenRotatedPolygons(mask.getMask(), otherObject.mask.getMask());
        }
        return false;
    }


    /// <param name="posOffset">added to the position sent through</param>
    public void attachPositionTo(Point position, float dir, Point posOffset, FlxSprite parent)
    {
        this.parent = null;
        this.parent = parent;
        // Moves the anchor from the parent's centre to its origin.
        position.x -= (parent.width / 2 - parent.originX);
        position.y -= (parent.height / 2 - parent.originY);

        // The offset is turned into length and angle, then rotated by dir. For example, offset
        // (10,0) with dir 90 places the object 10 below the anchor, since y points down.
        var hyp = UMath.sqrt(UMath.pow(posOffset.x, 2) + UMath.pow(posOffset.y, 2));
        var offsetDir = 360 * UMath.atan2(posOffset.y, posOffset.x) / (2 * UMath.PI);

        _x = position.x + hyp * UMath.cos((2 * UMath.PI) * (dir + offsetDir) / 360);
        _y = position.y + hyp * UMath.sin((2 * UMath.PI) * (dir + offsetDir) / 360);
    }
    #endregion Angle
    public bool solid
    {
        get
        {
            // Solid when any direction bit is set.
            return (allowCollisions & ANY) > NONE;
        }
        set
        {
            if (value)
            {
                allowCollisions = ANY;
            }
            else
            {
                allowCollisions = NONE;
            }
        }
    }

    /// <summary>
    /// Set this object's position in the world.
    /// </summary>
    /// <param name="X">The new x position.</param>
    /// <param name="Y">The new y position.</param>
    public void setPosition(float X = 0, float Y = 0)
    {
        x = X;
        y = Y;
    }

    /// <summary>
    /// Check and see if this object is currently touching something.
    /// </summary>
    /// <param name="Direction">Any of the collision flags (e.g. LEFT, FLOOR, etc). Accepts multiple flags in combination for a more broad check.</param>
    /// <returns>Whether the object is touching an object in any of the specified directions.</returns>
    public bool isTouching(int Direction)
    {
        return ((touching & Direction) > NONE);
    }

    /// <summary>
    /// Check and see if this object is currently touching something.
    /// </summary>
    /// <param name="Direction">Any of the collision flags (e.g. LEFT, FLOOR, etc). Accepts multiple flags in combination for a more broad check.</param>
    /// <returns>Whether the object just landed on any of the specified surfaces or not.</returns>
    public bool justTouched(int Direction)
    {
        // True only on the first frame of contact: the flag is set now but was not set in the
        // previous update.
        return ((touching & Direction) > NONE) && !((wasTouching & Direction) > NONE);
    }

    protected static Point selectDestinationOnFieldPoint = new Point();
    /// <summary>
    /// Selects a destination in the field (gamePos & roomSize) for an object to travel to 
    /// </summary>
    /// <param name="distanceFromEdge">The x/y destination cannot come within this range of the edge of the room</param>
    /// <param name="maxDist">The x/y destination point cannot have an optimal distance more than this number, and makes the field smaller if need be</param>
    public Point selectDestinationOnField(int distanceFromEdge = 20, float maxDist = 10000)
    {
        // A random point at least distanceFromEdge from each edge; if it lies farther than
        // maxDist, it is pulled back to maxDist along the same heading.
        float tx = distanceFromEdge + (gameSize.x - distanceFromEdge * 2) * random();
        float ty = distanceFromEdge + (gameSize.y - distanceFromEdge * 2) * random();

        float distFromTarget = PH.distance(tx, ty, _x, _y);
        if (distFromTarget > maxDist)
        {
            float dir = angleTowards(tx, ty);
            tx = _x + maxDist * UMath.cos(dir * PH.DEG_TO_RAD);
            ty = _y + maxDist * UMath.sin(dir * PH.DEG_TO_RAD);
        }

        // Returns a shared static Point, so the next call overwrites it.
        selectDestinationOnFieldPoint.setTo(tx, ty);
        return selectDestinationOnFieldPoint;
    }
}
