/*
 * Tracks the mouse as a mover: Update converts the pointer into native game coordinates on screen
 * and, with camera scroll added, in the world; LateUpdate then derives per-frame motion, idle time
 * and distance since the last click. Button queries read Unity input but report nothing during a
 * short lockout after reset or, in the gamepad-only build, while forceShowMouseTimer is negative.
 * Positions are written into one shared static Point unless a caller passes its own, so a returned
 * point changes on the next call.
 */
using UnityEngine;

public class FlxMouse : FlxMover
{
    private Vector3 mousePos;
    public float screenX;
    public float screenY;
    public float lastX;
    public float lastY;
    private float lastScreenX = -1;
    private float lastScreenY = -1;
    public float distanceMovedInLastFrame;
    public float distanceTraveledSinceLastClick;
    public float secondsNotMoving;
    bool justResetted = false;
    public static float forceShowMouseTimer = -1;
    bool _movedSinceLastFrame;
    private static Camera Camera;
    private static Point point;
    private static Point temp = new Point();

    void Awake()
    {
        keepInBoundsOnShake = false;
        Construct(0, 0);
    }

    public override void reset()
    {
        justResetted = true;
        // Input stays blocked for 0.1 s; Invoke runs on scaled time, so while Time.timeScale is 0
        // the lockout does not end.
        Invoke("setJustResetToFalse", 0.1f);
    }

    private void setJustResetToFalse()
    {
        justResetted = false;
    }

    void Update()
    {
        // The local temp is the shared static Point, so x and y are copied out before
        // getScreenPosition overwrites it.
        var temp = getWorldPosition();
        x = temp.x;
        y = temp.y;
        temp = getScreenPosition();
        screenX = temp.x;
        screenY = temp.y;
    }

    public bool movedSinceLastFrame
    {
        get
        {
            return _movedSinceLastFrame;
        }
        set
        {
            _movedSinceLastFrame = value;
        }
    }

    public bool justPressed
    {
        get {
            // The same gate opens every button query.
            if (justResetted || (Const.GAMEPAD_ONLY_VERSION && forceShowMouseTimer < 0)) return false;
            bool prs;

            prs = Input.GetMouseButtonDown(0);
            // Starting at 0.01 rather than 0 turns on distance tracking in LateUpdate, which only
            // adds while the value is above 0.001; reading justPressed on a press frame restarts
            // the count.
            if (prs)
                distanceTraveledSinceLastClick = 0.01f;

            return (prs); 
        }
    }

    public bool pressed
    { 
        get
        {
            if (justResetted || (Const.GAMEPAD_ONLY_VERSION && forceShowMouseTimer < 0)) return false;
            return (Input.GetMouseButton(0)); 
        }
    }

    public bool justReleased
    { 
        get {
            if (justResetted || (Const.GAMEPAD_ONLY_VERSION && forceShowMouseTimer < 0)) return false;
            var temp = Input.GetMouseButtonUp(0);
            return (temp); 
        }
    }

    public bool justPressedRight
    {
        get {
            if (justResetted || (Const.GAMEPAD_ONLY_VERSION && forceShowMouseTimer < 0)) return false;
            return (Input.GetMouseButtonDown(1));
        }
    }

    public bool justPressedMiddle
    { 
        get {
            if (justResetted || (Const.GAMEPAD_ONLY_VERSION && forceShowMouseTimer < 0)) return false;
            return (Input.GetMouseButtonDown(2));
        }
    }

    public bool pressedRight
    { 
        get {
            if (justResetted || (Const.GAMEPAD_ONLY_VERSION && forceShowMouseTimer < 0)) return false;
            return (Input.GetMouseButton(1));
        }
    }

    public bool movedOnScreenSinceLastFrame()
    {
        var moved = false;
        // Compares with the values stored by the previous call, within 0.1, then stores the
        // current ones, so it tracks calls rather than frames; the first call returns true because
        // the stored values start at -1, unless the pointer is at -1.
        moved = UMath.floatsEqual(screenX, lastScreenX, 0.1f) && UMath.floatsEqual(screenY, lastScreenY, 0.1f);
        lastScreenX = screenX;
        lastScreenY = screenY;

        return !moved;
    }

    void LateUpdate()
    {
        // Uses movedSinceLastFrame from the previous LateUpdate, since it is recomputed further
        // down.
        if(!movedSinceLastFrame)
        {
            secondsNotMoving += timeElapsed;
        }else
        {
            secondsNotMoving = 0f;
        }

        distanceMovedInLastFrame = PH.distance(x, y, lastX, lastY);
        if (distanceTraveledSinceLastClick > 0.001f)
        {
            distanceTraveledSinceLastClick += distanceMovedInLastFrame;
        }

        // Movement under 0.1 on both axes counts as standing still.
        if (UMath.floatsEqual(x, lastX, 0.1f) && UMath.floatsEqual(y, lastY, 0.1f))
        {
            movedSinceLastFrame = false;
        }else
        {
            movedSinceLastFrame = true;
        }

        lastX = x;
        lastY = y;
    }

    public Point getWorldPosition(FlxCamera camera = null, Point point = null)
    {
        if (camera == null)
        {
            camera = FlxG.camera;
        }

        if(point == null)
        {
            point = temp;
        }

        point = getScreenPosition(camera, point);
        // Screen point plus camera scroll gives the world point.
        point.x += camera.scrollX;
        point.y += camera.scrollY;

        if (Const.GAMEPAD_ONLY_VERSION && forceShowMouseTimer < 0)
        {
            // In gamepad-only mode this adds to the offset already applied in getScreenPosition,
            // for 2,000,000 in total.
            point.x -= 1000000;
            point.y -= 1000000;
        }

        return point;
    }

    public Point getScreenPosition(FlxCamera camera = null, Point point = null)
    {
        if (camera == null)
        {
            camera = FlxG.camera;
        }

        if (point == null)
        {
            point = temp;
        }

        var posRef = camera.ScreenToWorldPoint(UnityEngine.Input.mousePosition);

        // Native coordinates are world units divided by UPSCALE: world x 400 becomes 200.
        point.x = posRef.x / FlxG.UPSCALE;

        // Flips y to grow downward from the top: with upscaleHeight 1160 and UPSCALE 2, world y
        // 1160 gives 0 and world y 0 gives 580.
        point.y = -(posRef.y - FlxG.upscaleHeight) / FlxG.UPSCALE;

        if (Const.GAMEPAD_ONLY_VERSION && forceShowMouseTimer < 0)
        {
            //we don't use real mouse, so we send the mouse position way far away from the game screen.
            point.x -= 1000000;
            point.y -= 1000000; 
        }

        return point;
    }
}
