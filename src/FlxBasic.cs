/*
 * Base MonoBehaviour for game objects, holding lifecycle flags, draw ordering, shared game
 * references and small math and logging helpers. Construct must run first: it sets the collision
 * type, takes the camera from FlxG.camera, lets RenderSetup find the SpriteRenderer and then
 * disables it. Each Unity Update turns the renderer off, and each draw or basicDrawForOrdering
 * turns it back on and sets z, so the sprite shows only when a draw call came after the latest
 * Update. The player, level, groups, save data and sizes live in static fields behind instance
 * properties, so every instance reads and writes one shared set.
 */
using System;
using UnityEngine;
using AdvancedInspector;

[AdvancedInspector.AdvancedInspector]
public class FlxBasic : MonoBehaviour
{
    public bool _constructed;
    public FlxCamera camera;
    public SpriteRenderer renderer;
    /// <summary>
    /// Offset added to FlxState.getZ by setZ when autoOrdering is on.
    /// </summary>
    public int addZ;
    /// <summary>
    /// When true, the damage getter returns a per-frame amount scaled by unscaled elapsed time
    /// instead of the stored value.
    /// </summary>
    public bool isReducingDamageOverTime;
    public bool persist;
    public bool isFlxSprite;
    protected int cs;
    public bool immortal;
    public bool dontDestroy;
    [Group("Camera")]
    [Inspect()]
    public bool inheritScrollingFromGroup = false;

    /// <summary>
    /// Shared by every instance; read and written through the reference properties at the end of
    /// the class.
    /// </summary>
    public static Player _player;
    public static Level _level;
    public static SaveData _saveData;
    public static FlxTypedGroup<Enemy> _enemies;
    public static FlxTypedGroup<Bullet> _eBullets;
    public static FlxTypedGroup<EnemyHitBullet> _pBullets;
    public static FlxTypedGroup<Effect> _effects;
    public static FlxTypedGroup<Explosion> _explosions;

    [Inspect()]
    [Group("Identity")]
    public string tag = String.Empty;

    [Group("Identity")]
    [Inspect()]
    public int ID = -1;

    [Inspect()]
    public bool alive = true;
    [Inspect()]
    public bool autoOrdering = true;
    public bool isPart;
    /// <summary>
    /// Scroll factors start at 1 and are only stored here; the virtual properties let subclasses
    /// act on changes.
    /// </summary>
    protected float _scrollFactorX = 1;
    protected float _scrollFactorY = 1;
    public int drawIndex;
    /// <summary>
    /// Set true by update and draw; nothing in this class clears it.
    /// </summary>
    public bool wasUpdating = true;
    public FlxTypedGroup<FlxBasic> layer;
    public FlxSprite parent;
	
    /// <summary>
    /// Last state written to the renderer, false by Update and true by basicDrawForOrdering.
    /// </summary>
    private bool rendererState = true;
    private bool _visible = true;
    /// <summary>
    /// Parent flags come from copyFlagsFromParent; their setters re-run the matching virtual setter
    /// so subclasses can combine their own and the parent state.
    /// </summary>
    private bool _parentVisible = true;
    private bool _active = true;
    private bool _parentActive = true;
    private bool _exists = true;
    private bool _added = true;
    private bool _parentAdded = true;
    protected float _damage = 1;
    public string deathName = String.Empty;
    public FlxCollisionType collisionType;      

    [Group("Camera")]
    [Inspect()]
    public bool scrollsWithCamera = true;
    public bool checkOnScreen = true;

    /// <summary>
    /// Static and writable rather than const; lengthdir_x and lengthdir_y use DEG_TO_RAD so they
    /// take angles in degrees.
    /// </summary>
    public static float DEG_TO_RAD = UMath.PI / 180;
    public static float RAD_TO_DEG = 180 / UMath.PI;
    protected static Vector2 pointZero = new Vector2();

    public String _className = String.Empty;

    public FlxBasic()
    {
    }

    /// <summary>
    /// Backing stores for roomSize, gameSize, gamePos and game, shared by all instances.
    /// </summary>
    public static Point _roomSize = new Point(0, 0);
    public static Point _gameSize = new Point(0, 0);
    public static Point _gamePos = new Point(0, 0);
    public static Game _game = null;

    /// <summary>
    /// Reads FlxG.camera, so FlxG.Awake must already have run or camera ends up null.
    /// </summary>
    public void Construct()
    {
        _constructed = true;
        collisionType = FlxCollisionType.NONE;
        camera = FlxG.camera;

        RenderSetup();

        // The object stays hidden until its first draw call re-enables the renderer.
        if (renderer != null)
        {
            renderer.enabled = false;
        }
    }

    [Inspect()]
    [Group("Camera")]
    public virtual float scrollFactorX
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

    [Inspect()]
    [Group("Camera")]
    public virtual float scrollFactorY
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

    public virtual void onStoppedUpdating()
    {

    }

    /// <summary>
    /// The base version looks up the SpriteRenderer on this GameObject, null if there is none, and
    /// sets visible, active and exists through their virtual setters so overrides see the change.
    /// </summary>
    protected virtual void RenderSetup()
    {
        renderer = gameObject.GetComponent<SpriteRenderer>();
        visible = active = exists = true;
    }

    public virtual void update()
    {
        wasUpdating = true;     
    }

    public virtual void alwaysUpdate()
    {

    }

    /// <summary>
    /// Runs every frame and hides the renderer; it writes enabled only when the renderer is on, so
    /// later frames leave the component untouched.
    /// </summary>
    void Update()
    {
        if(renderer!=null)
        {
            rendererState = false;
            if(renderer.enabled)
                renderer.enabled = rendererState;
        }
    }

    /// <summary>
    /// Moves the transform to the current FlxState.getZ plus addZ, e.g. getZ 12 and addZ 3 give z
    /// 15; with autoOrdering off z is left as is.
    /// </summary>
    public void setZ()
    {
        if (autoOrdering)
        {
            z = FlxState.getZ + addZ;
        }
    }

    public virtual void draw()
    {
        wasUpdating = true;
        basicDrawForOrdering();
    }

    /// <summary>
    /// Sets z first, then re-enables the renderer, undoing the hide done by Update for this frame.
    /// </summary>
    public virtual void basicDrawForOrdering()
    {
        setZ();
        if (renderer != null)
        {
            rendererState = true;
            if (!renderer.enabled)
                renderer.enabled = rendererState;
        }
    }

    public virtual void onHit(FlxSprite obj)
    {

    }

    public virtual void reset()
    {
        
    }

    /// <summary>
    /// Copies only active and visible; added is handled through parentAdded.
    /// </summary>
    public void copyFlagsFromParent(FlxGroup group)
    {
        parentActive = group.active;
        parentVisible = group.visible;
    }

    [Inspect()]
    public virtual bool visible
    {
        get
        {
            return _visible;
        }
        set
        {
            _visible = value;
        }
    }

    public bool parentVisible
    {
        get
        {
            return _parentVisible;
        }
        set
        {
            _parentVisible = value;
            // Reassigns the unchanged own value so an overriding visible setter runs again with
            // the new parent flag.
            visible = _visible;
        }
    }

    [Inspect()]
    public virtual bool active
    {
        get
        {
            return _active;
        }
        set
        {
            _active = value;
        }
    }

    public bool parentActive
    {
        get
        {
            return _parentActive;
        }
        set
        {
            _parentActive = value;
            // Same re-run as parentVisible, for active.
            active = _active;
        }
    }

    [Inspect()]
    public virtual bool exists
    {
        get
        {
            return _exists;
        }
        set
        {
            _exists = value;
        }
    }

    public virtual void updateDuringAnimations()
    {
    }

    public int gameFrame
    {
        get
        {
            return FlxState.gameFrameStatic;
        }
    }

    /// <summary>
    /// Reads and writes the transform's world z; the setter keeps x and y.
    /// </summary>
    public virtual float z
    {
        get
        {
            return gameObject.transform.position.z;
        }
        set
        {
            gameObject.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, value);
        }
    }

    public virtual bool added
    {
        get
        {
            return _added;
        }
        set
        {
            _added = value;
        }
    }

    public bool parentAdded
    {
        get
        {
            return _parentAdded;
        }
        set
        {
            _parentAdded = value;
            // Same re-run as parentVisible, for added.
            added = _added;
        }
    }

    /// <summary>
    /// destroy clears only exists, while kill also clears alive and revive sets both back.
    /// </summary>
    public virtual void destroy()
    {
        exists = false;
    }

    public virtual void kill()
    {
        alive = false;
        exists = false;
    }

    public virtual void revive()
    {
        alive = true;
        exists = true;
    }


    public virtual float timeElapsed
    {
        get
        {
            return FlxG.elapsed;
        }
    }

    /// <summary>
    /// Elapsed time in 60 Hz frames, e.g. FlxG.elapsed of 1/30 gives 2.
    /// </summary>
    public float frameElapsed
    {
        get
        {
            return 60 * FlxG.elapsed;
        }
    }

    [Inspect()]
    [Group("Health")]
    public virtual float damage
    {
        get
        {
            // With isReducingDamageOverTime the stored value is a rate per unscaled second:
            // _damage 10 at unscaledElapsed 0.02 returns 0.2. FlxG.timeScale is not applied.
            if (!isReducingDamageOverTime)
            {
                return _damage;
            }
            else
            {
                return _damage * FlxG.unscaledElapsed;
            }
        }
        set
        {
            _damage = value;
        }
    }

    protected float random()
    {
        return UnityEngine.Random.value;
    }

    protected float randomRange(float a, float b)
    {
        return UnityEngine.Random.Range(a, b);
    }

    /// <summary>
    /// Change of base, log of val over log of b, so logx(100) is 2 and logx(8, 2) is 3.
    /// </summary>
    protected float logx(float val, float b = 10)
    {
        return UMath.log(val) / UMath.log(b);
    }

    /// <summary>
    /// Maps value linearly from rangeMin..rangeMax onto scaledMin..scaledMax, then clamps to the
    /// output range; the branch picks the clamp order so a reversed output range works. Example: 15
    /// in 0..10 onto 100..200 maps to 250 and is clamped to 200; 5 onto 200..100 gives 150.
    /// </summary>
    protected float scaleclamp(float value, float rangeMin, float rangeMax, float scaledMin, float scaledMax)
    {
        if (scaledMax > scaledMin)
        {
            return UMath.max(UMath.min(scaledMin + (value - rangeMin) / (rangeMax - rangeMin) * (scaledMax - scaledMin), scaledMax), scaledMin);
        }
        else
        {
                return UMath.max(UMath.min(scaledMin + (value - rangeMin) / (rangeMax - rangeMin) * (scaledMax - scaledMin), scaledMin), scaledMax);
        }
    }

    /// <summary>
    /// Horizontal part of a vector of length H at angle A in degrees, e.g. H 10 at A 60 gives 5.
    /// </summary>
    protected float lengthdir_x(float H, float A)
    {
        return UMath.cos(A * DEG_TO_RAD) * H;
    }

    /// <summary>
    /// Vertical part of the same vector, e.g. H 10 at A 90 gives 10.
    /// </summary>
    protected float lengthdir_y(float H, float A)
    {
        return UMath.sin(A * DEG_TO_RAD) * H;
    }

    /// <summary>
    /// Zero counts as positive and returns 1.
    /// </summary>
    protected float sign(float Num)
    {
        if (Num >= 0)
        {
            return 1f;
        }

        return -1f;
    }

    /// <summary>
    /// Flips FlxG.pause, whose setter stores and restores Time.timeScale.
    /// </summary>
    protected void togglePause()
    {
        if (FlxG.pause == true)
        {
            FlxG.pause = false;
        }
        else
        {
            FlxG.pause = true;
        }
    }

    /// <summary>
    /// A class named Enemy, for example, gives "ENEMY".
    /// </summary>
    protected void setClassName()
    {
        _className = GetType().Name.ToUpper();
    }

    public String toString()
    {
        return GetType().FullName;
    }

    /// <summary>
    /// Joins values with commas, writing NULL for null entries, and strips the trailing comma:
    /// log(1, null, "a") writes "1,NULL,a". With no values an empty line is logged.
    /// </summary>
    public void log(params System.Object[] values)
    {
        string writeString = String.Empty;

        foreach (var val in values)
        {
            if (val != null)
            {
                writeString += val.ToString() + ",";
            }
            else
            {
                writeString += "NULL,";
            }
        }

        if (writeString.Length > 0)
        {
            writeString = writeString.Substring(0, writeString.Length - 1);
        }

        Debug.Log(writeString);
    }

    /// <summary>
    /// Builds the same text but logs it only while key is held down.
    /// </summary>
    public void log(KeyCode key, params System.Object[] values)
    {
        string writeString = String.Empty;

        foreach (var val in values)
        {
            if (val != null)
            {
                writeString += val.ToString() + ",";
            }
            else
            {
                writeString += "NULL,";
            }
        }

        if (writeString.Length > 0)
        {
            writeString = writeString.Substring(0, writeString.Length - 1);
        }

        if (Input.GetKey(key))
        {
            Debug.Log(writeString);
        }
    }

    protected bool equal(float A, float B, float precision = 0.0001f)
    {
        return UMath.floatsEqual(A, B, precision);
    }

    /// <summary>
    /// Plays through the sound-effect path of SoundManager and returns its AudioSource.
    /// </summary>
    protected AudioSource _playMusic(string soundPath, bool isLooped = false, float vol = 1)
    {
        var sfxSource = SoundManager.PlaySFX(soundPath, isLooped, 0, vol);
        return sfxSource;
    }

    /// <summary>
    /// Saves the state read back from SoundManager after the toggle, through the static save data,
    /// which must already be set.
    /// </summary>
    protected void toggleMuteMusic()
    {
        if (SoundManager.IsMusicMuted())
        {
            SoundManager.MuteMusic(false);
        }
        else
        {
            SoundManager.MuteMusic();
        }

        saveData.save(saveData.musicMute, SoundManager.IsMusicMuted());
    }

    /// <summary>
    /// Same as toggleMuteMusic, for sound effects.
    /// </summary>
    protected void toggleMuteSFX()
    {
        if (SoundManager.IsSFXMuted())
        {
            SoundManager.MuteSFX(false);
        }
        else
        {
            SoundManager.MuteSFX();
        }

        saveData.save(saveData.sfxMute, SoundManager.IsSFXMuted());
    }

    #region Reference Properties

    /// <summary>
    /// Each reference property writes a static field, so assigning through one instance changes the
    /// value seen by all, and the last assignment wins.
    /// </summary>
    public SaveData saveData
    {
        get
        {
            return _saveData;
        }
        set
        {
            _saveData = value;
        }
    }

    public Point gameSize
    {
        get
        {
            return _gameSize;
        }
        set
        {
            _gameSize = value;
        }
    }

    public Point roomSize
    {
        get
        {
            return _roomSize;
        }
        set
        {
            _roomSize = value;
        }
    }

    public Point gamePos
    {
        get
        {
            return _gamePos;
        }
        set
        {
            _gamePos = value;
        }
    }

    public Game game
    {
        get
        {
            return _game;
        }
        set
        {
            // Clearing before assigning gives the same result as a direct assignment.
            if (_game != null)
            {
                _game = null;
            }

            _game = value;
        }
    }

    public Player player
    {
        get
        {
            return _player;
        }
        set
        {
            if (_player != null)
            {
                _player = null;
            }

            _player = value;
        }
    }

    public Level level
    {
        get
        {
            return _level;
        }
        set
        {
            if (_level != null)
            {
                _level = null;
            }

            _level = value;
        }
    }

    public FlxTypedGroup<Enemy> enemies
    {
        get
        {
            return _enemies;
        }
        set
        {
            if (_enemies != null)
            {
                _enemies = null;
            }

            _enemies = value;
        }
    }

    public FlxTypedGroup<EnemyHitBullet> pBullets
    {
        get
        {
            return _pBullets;
        }
        set
        {
            if (_pBullets != null)
            {
                _pBullets = null;
            }

            _pBullets = value;
        }
    }

    public FlxTypedGroup<Bullet> eBullets
    {
        get
        {
            return _eBullets;
        }
        set
        {
            if (_eBullets != null)
            {
                _eBullets = null;
            }

            _eBullets = value;
        }
    }

    public FlxTypedGroup<Effect> effects
    {
        get
        {
            return _effects;
        }
        set
        {
            if (_effects != null)
            {
                _effects = null;
            }

            _effects = value;
        }
    }

    public FlxTypedGroup<Explosion> explosions
    {
        get
        {
            return _explosions;
        }
        set
        {
            if (_explosions != null)
            {
                _explosions = null;
            }

            _explosions = value;
        }
    }
    #endregion
}
