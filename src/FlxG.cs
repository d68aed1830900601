/*
 * Static hub for global game state. Awake captures the FlxGame and FlxMouse on the same object and
 * the FlxCamera on Camera.main, and derives width, height and center from Global; code reading
 * these statics needs that Awake to have run. pause drives Time.timeScale, while elapsed applies
 * FlxG's own timeScale on top. switchState clears tasks and tweens, saves playtime, then loads the
 * next scene directly or through a TransitionState.
 */
using System;
using UnityEngine;
using Rewired;

public class FlxG: MonoBehaviour
{
    public static float UPSCALE = 2f;
    public static float HEIGHT_RATIO = 1.611111f;

    public static int nativeWidth = 720;
    public static int nativeHeight = 580;

    public static int upscaleWidth = 1440;
    public static int upscaleHeight = 1160;

    public static FlxMouse mouse;
    public static FlxCamera camera;

    public static float realMostLeftPosition = 0;
    public static int realWidth = 1280;
    public static int realHeight = 720;

    public static float width;
    public static float height;
    public static float center;

    public static FlxGame game;
    /// <summary>
    /// Level class to use next; switchState overwrites it when given a type.
    /// </summary>
    public static System.Type nextClass = typeof(LevelDesertTanksGroups);
    public static int worldDivisions;
    public static bool paused = false;
    public static bool autoPause = true;
    public static FlxRect worldBounds = new FlxRect(0, 0, 0, 0);
    protected static float lastTimeScale = 1f;
    public static float timeScale = 1f;
    
    private void Awake()
    {
        game = gameObject.GetComponent<FlxGame>();
        mouse = gameObject.GetComponent<FlxMouse>();
        camera = Camera.main.GetComponent<FlxCamera>();
        width = Global.WIDTH;
        height = Global.HEIGHT;
        center = height * 0.5f;
        // A quarter of the gap between game width and real width, e.g. a width of 1440 against
        // 1280 gives 40.
        realMostLeftPosition = 0.25f * (width - realWidth);
    }

    private void Start()
    {

    }

    private void update()
    {

    }

    public static bool pause
    {
        get
        {
            return paused;
        }
        set
        {
            paused = value;

            // Pausing saves the current Time.timeScale and sets it to 0; unpausing restores the
            // saved value.
            if (value)
            {
                lastTimeScale = Time.timeScale;
                Time.timeScale = 0f;
            }
            else
            {
                Time.timeScale = lastTimeScale;
            }
        }
    }

    public static float elapsed
    {
        get
        {
            // Smoothed Unity frame time times FlxG.timeScale, e.g. 1/60 s at timeScale 0.5 gives
            // about 0.0083.
            return Time.smoothDeltaTime * timeScale;
        }
    }

    public static float unscaledElapsed
    {
        get
        {
            return Time.smoothDeltaTime;
        }
    }

    public static void switchState(string State, bool skipTransition = false, Type nextClass = null)
    {
        // Tasks and tweens are cleared and playtime saved before any scene load, in every path
        // below.
        if (TasksGroup.instance != null)
            TasksGroup.instance.clean();
        DG.Tweening.DOTween.Clear(true);

        SaveData.instance.save(SaveData.STATS_TOTAL_PLAYTIME, FlxState.globalTotalTimeElapsed);

        // These two states are never loaded; requests for them go to the level selection screen.
        if (State == "NewShopState" || State == "AchievementsState")
        {
            State = "LevelSelectionScreen";
        }   

        if (nextClass != null)
        {
            // The parameter shadows the static, so the static is named in full.
            FlxG.nextClass = nextClass;
        }

        // A skipped transition also stops sound effects; the plain load below does not.
        if(skipTransition)
        {
            SoundManager.StopSFX();
            game.switchState(State);
        }else
        {
            if (!state.haveTransition)
            {
                game.switchState(State);
            }
            else
            {
                // With a transition the scene is not loaded here; the TransitionState added to the
                // top drawing list receives the state name.
                state.transitionState = FlxNew.Create<TransitionState>();
                state.transitionState.Construct(State);
                state.addToTopDrawingList(state.transitionState);
            }
        }
    }

    public static FlxState state
    {
        get
        {
            return game.state;
        }
        set
        {
            game.state = value;
        }
    }

    public static void resetGame()
    {
        // Only sets a flag; FlxGame applies the reset on its next Update.
        game.requestedReset = true;
    }

    public static void resetState()
    {
        // Reloads the scene for the last requested name.
        game.switchState(game.currentStateName);
    }

    public static void reset()
    {
        paused = false;
        timeScale = 1f;
        // World bounds extend 10 units past each screen edge: a 720 wide screen gives x from -10
        // with width 740.
        worldBounds.set(-10, -10, width + 20, height + 20);
        worldDivisions = 6;
    }

    public static void openURL(string URL, string Target = "_blank")
    {
        var prefix = String.Empty;

        UnityEngine.Application.OpenURL(prefix + URL);
    }
}
