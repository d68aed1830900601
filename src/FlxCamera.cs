/*
 * Wraps the Unity Camera on the same object, raising pre- and post-render events and driving a
 * fading circular screen shake from OnPreRender. shake only arms the intensity, duration and
 * callback; each pre-render then counts the duration down by FlxG.elapsed and recomputes the
 * offsets, which are exposed in _fxShakeOffsetX and _fxShakeOffsetY. Scroll setters clamp to
 * optional bounds and raise scrollChanged, which is cleared at the start of every pre-render.
 */
using System;
using UnityEngine;

public class FlxCamera : MonoBehaviour
{
    public static int SHAKE_HORIZONTAL_ONLY = 1;
    public static int SHAKE_VERTICAL_ONLY = 2;
    public static int SHAKE_BOTH_AXES = 0;

    public event Action OnPreRenderEvent;
    public event Action OnPostRenderEvent;

    public GameCameraDirector realCamera;
    public Camera nativeCamera;
    public FlxRect bounds;
    public float _fxShakeOffsetX = 0;
    public float _fxShakeOffsetY = 0;
    protected float _fxShakeIntensity;
    protected float _fxShakeDuration;
    protected int _fxShakeDirection;
    protected float targetShakeOffsetX;
    protected float targetShakeOffsetY;
    protected Action _fxShakeComplete;
    public bool scrollChanged;
    private float shakeDirection;
    private float zoom = 1;

    public float lastScrollX = 0;
    public float lastScrollY = 0;
    private float _scrollX;
    private float _scrollY;

    void Awake()
    {
        nativeCamera = GetComponent<Camera>();
    }

    void Update()
    {
    }

    void OnPreRender()
    {
        if (OnPreRenderEvent != null)
            OnPreRenderEvent();

        scrollChanged = false;

        if (_fxShakeDuration > 0)
        {
            _fxShakeDuration -= FlxG.elapsed;
            
            // On expiry the offsets return to zero before the completion callback runs.
            if (_fxShakeDuration <= 0)
            {
                _fxShakeOffsetX = _fxShakeOffsetY = 0;
                if (_fxShakeComplete != null)
                    _fxShakeComplete();
            }
            else
            {
                // The angle advances 16π radians, eight turns, per second, while the radius is
                // intensity × remaining time × 100 × zoom and so shrinks to zero. After
                // shake(0.05, 0.5) the stored intensity is about 0.0167, and with 0.5 s left the
                // radius is about 0.83.
                shakeDirection += FlxG.elapsed * Mathf.PI * 2 * 8;
                float i = _fxShakeIntensity * _fxShakeDuration * 100;
                _fxShakeOffsetX = Mathf.Cos(shakeDirection) * i * zoom;
                _fxShakeOffsetY = Mathf.Sin(shakeDirection) * i * zoom;
                scrollChanged = true;
            }
        }
    }

    void OnPostRender()
    {
        update();
    }

    private void update()
    {
        if (OnPostRenderEvent != null)
            OnPostRenderEvent();
    }

    /// <summary>
    /// Reports FlxG's native size, not the Unity camera's.
    /// </summary>
    public float width
    {
        get
        {
            return FlxG.nativeWidth;
        }
    }

    public float height
    {
        get
        {
            return FlxG.nativeHeight;
        }
    }

    public float scrollX
    {
        get
        {
            return _scrollX;
        }
        set
        {
            // Compares the raw value before clamping, so a value clamped back to the stored one
            // still flags a change.
            if (_scrollX != value)
            {
                scrollChanged = true;
            }

            _scrollX = value;

            if(bounds != null)
            {
                if (_scrollX < bounds.left)
                {
                    _scrollX = bounds.left;
                }

                if (_scrollX > bounds.right)
                {
                    _scrollX = bounds.right;
                }
            }
            
            // Applied after the bounds, so scrollX never goes below 0 even with a negative left
            // bound; scrollY has no such floor.
            if (_scrollX < 0) 
            { 
                _scrollX = 0;
            }
        }
    }

    public float scrollY
    {
        get
        {
            return _scrollY;
        }
        set
        {
            if (_scrollY != value)
            {
                scrollChanged = true;                
            }

            _scrollY = value;

            if(bounds != null)
            {
                if (_scrollY < bounds.top)
                {
                    _scrollY = bounds.top;
                }

                if (_scrollY > bounds.bottom)
                {
                    _scrollY = bounds.bottom;
                }
            }
        }
    }

    public void setBounds(float X = 0, float Y = 0, float Width = 0, float Height = 0, bool UpdateWorld = false)
    {
        // Creates the rectangle on first use and reuses it afterwards.
        if (bounds == null)
        {
            bounds = new FlxRect(0, 0, 0, 0);
        }

        bounds.set(X, Y, Width, Height);

        if (UpdateWorld)
        {
        }
    }

    public Vector3 ScreenToWorldPoint(Vector3 pos)
    {
        return nativeCamera.ScreenToWorldPoint(pos);
    }

    public void shake(float Intensity = 0.05f, float Duration = 0.5f, Action OnComplete = null, bool Force = true, int Direction = 0)
    {
        // Without Force, a new shake is dropped while the offsets are still nonzero.
        if (!Force && (_fxShakeOffsetX != 0 || _fxShakeOffsetY != 0))
        {
            return;
        }

        // Intensity is stored as a third and duration doubled; OnPreRender works from these stored
        // values.
        _fxShakeIntensity = (0.3333f) * Intensity;
        _fxShakeDuration = 2 * Duration;
        _fxShakeComplete = OnComplete;
        _fxShakeDirection = Direction;
    }
}
