/*
 * Gathers every input query the game makes into static properties that read Unity keyboard state,
 * the mouse through FlxG, and a GamePlayerInput taken from GameInputManager. update is meant to
 * run once per frame. While no player input is held, it adds up unscaled time and calls
 * connectInput once more than 0.7 seconds have passed. connectInput looks up player 0 and enables
 * it. reset and disconnectOnPause clear the shared input field, so the gamepad-backed menu
 * properties fall back to keyboard only until a new connection succeeds. Properties gated on
 * Const.CHEATS_ENABLED through CHEATENABLER also need C to be held.
 */
using Rewired;
using UnityEngine;

public class Controls
{
	static public bool usingGamepad = false;
	/// <summary>
	/// Seconds since the input was found missing. connectInput zeroes it on every attempt, so a
	/// failed lookup is retried 0.7 s later rather than on every frame.
	/// </summary>
	private static float connectDelayTimer = 0;
	/// <summary>
	/// Null whenever no player input is connected. Every gamepad-backed property checks it for null
	/// before reading it.
	/// </summary>
	public static GamePlayerInput input;
	static public bool usingMouse = true;
		static public bool isKeyboardOrGamepadLastUsedForMenuNavigation;
	/// <summary>
	/// Pair this with a GetKeyDown on another key. For example, holding C and pressing M gives
	/// CHEAT_IMMORTAL for that one frame.
	/// </summary>
	public static bool CHEATENABLER { get { return Const.CHEATS_ENABLED && Input.GetKey(KeyCode.C); } }
	public static bool FORCE_PLAYER_SPECIAL_ACTIVATE = false;

	public static void reset()
	{
		input = null;
		connectDelayTimer = 0;
	}

	public static void disconnectOnPause()
	{
		input = null;
	}

	

	public static bool isInputNotConnected()
	{
		return input == null;
	}

	public static void connectInput()
	{
		connectDelayTimer = 0;
		// GetPlayerInput(0) can leave input null. In that case update keeps counting and tries
		// again after another 0.7 s.
		input = GameInputManager.GetPlayerInput(0);
		if (input != null)
		{
			input.enabled = true;
			Debug.Log("input connected!");
		}
	}
	public static void update()
	{
		if (isInputNotConnected())
		{
			// Counts FlxG.unscaledElapsed rather than FlxG.elapsed. At 60 frames per second, about
			// 42 frames pass before an attempt.
			connectDelayTimer += FlxG.unscaledElapsed;
			if (connectDelayTimer > 0.7f)
			{
				connectInput();
			}
		}
	}

	//cheatz
	public static bool UNLOCKALLLEVELSCHEAT {get{ return CHEATENABLER && Input.GetKeyDown(KeyCode.A);}}
	public static bool UNLOCKALLINCLUDINGTREASURECHEAT {get{ return CHEATENABLER && Input.GetKeyDown(KeyCode.T);}}
	public static bool CHEAT_IMMORTAL { get { return CHEATENABLER && Input.GetKeyDown(KeyCode.M); } }
	/// <summary>
	/// The weapon, powerup and next-upgrade cheats check only Const.CHEATS_ENABLED. Keys 1 to 7 and
	/// N fire them without holding C.
	/// </summary>
	public static bool CHEAT_WEAPON_MINIGUN { get { return Const.CHEATS_ENABLED && Input.GetKeyDown(KeyCode.Alpha1); } }
	public static bool CHEAT_WEAPON_MISSILES { get { return Const.CHEATS_ENABLED && Input.GetKeyDown(KeyCode.Alpha2); } }
	public static bool CHEAT_WEAPON_SHOTGUN { get { return Const.CHEATS_ENABLED && Input.GetKeyDown(KeyCode.Alpha3); } }
	public static bool CHEAT_WEAPON_LASER { get { return Const.CHEATS_ENABLED && Input.GetKeyDown(KeyCode.Alpha4); } }
	public static bool CHEAT_WEAPON_NUKE { get { return Const.CHEATS_ENABLED && Input.GetKeyDown(KeyCode.Alpha5); } }

	public static bool CHEAT_POWERUP_HEALTH { get { return Const.CHEATS_ENABLED && Input.GetKeyDown(KeyCode.Alpha6); } }
	public static bool CHEAT_POWERUP_OVERDRIVE { get { return Const.CHEATS_ENABLED && Input.GetKeyDown(KeyCode.Alpha7); } }

	public static bool CHEAT_NEXTUPGRADE { get { return Const.CHEATS_ENABLED && Input.GetKeyDown(KeyCode.N); } }

	public static bool CHEAT_NEXT_STORY { get { return CHEATENABLER && Input.GetKeyDown(KeyCode.B); } }
	public static bool RESET_ALL { get { return CHEATENABLER && Input.GetKeyDown(KeyCode.G); } }

	public static bool TEMPLATE {get{ return  Input.GetKeyDown(KeyCode.A);}}

	/// <summary>
	/// Has no cheat gate and uses GetKey, so it stays true on every frame while N is held.
	/// </summary>
	public static bool NEXT_MUSIC { get { return  Input.GetKey(KeyCode.N);}}

	public static bool SET_INITIAL_RESTART_STATE_TO_LEVEL1 { get { return true && Input.GetKey(KeyCode.I);}}
	public static bool SET_INITIAL_RESTART_STATE_TO_MAP { get { return true && Input.GetKey(KeyCode.O);}}
	
	/// <summary>
	/// STARCHEAT and SCORECHEAT read the same C+S combination, so both report true on the same
	/// frame.
	/// </summary>
	public static bool STARCHEAT{get{ return CHEATENABLER && Input.GetKeyDown(KeyCode.S);}}
	public static bool SCORECHEAT{get{ return CHEATENABLER && Input.GetKeyDown(KeyCode.S);}}

	/// <summary>
	/// Menu moves use GetKeyDown, so each key press counts once. If input is null, only the arrow
	/// and WASD keys count.
	/// </summary>
	public static bool MENU_MOVE_LEFT { get{ return Input.GetKeyDown(KeyCode.LeftArrow)||Input.GetKeyDown(KeyCode.A) || (input != null && input.isMenuMoveLeftPressed);}}
	public static bool MENU_MOVE_RIGHT { get{ return Input.GetKeyDown(KeyCode.RightArrow) || Input.GetKeyDown(KeyCode.D) || (input != null && input.isMenuMoveRightPressed); } }

	/// <summary>
	/// Both screen-scroll properties always return false, so nothing reading them ever scrolls by a
	/// whole screen.
	/// </summary>
	public static bool MENU_SCROLL_BY_SCREEN_LEFT { get { return false; } }
	public static bool MENU_SCROLL_BY_SCREEN_RIGHT { get { return false ; } }

	public static bool MENU_MOVE_UP { get{ return Input.GetKeyDown(KeyCode.UpArrow)||Input.GetKeyDown(KeyCode.W) || (input != null && input.isMenuMoveUpPressed);}}
	public static bool MENU_MOVE_DOWN { get{ return Input.GetKeyDown (KeyCode.DownArrow) || Input.GetKeyDown (KeyCode.S) || (input != null && input.isMenuMoveDownPressed); } }

	/// <summary>
	/// MENU_BACK and RETURN_TO_LAST_SCENE read exactly the same inputs, the gamepad exit or Escape.
	/// </summary>
	public static bool MENU_BACK { get { return (input != null && input.isMenuExitPressed) || Input.GetKeyDown(KeyCode.Escape);}}
	/// <summary>
	/// Confirm accepts the gamepad confirm or any of four keys: keypad Enter, Space, X or Return.
	/// </summary>
	public static bool MENU_ENTER { get { return (input != null && input.isMenuConfirmPressed) || Input.GetKeyDown(KeyCode.KeypadEnter) || Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.X) || Input.GetKeyDown(KeyCode.Return); } }
	public static bool MENU_OPTIONS { get { return (input != null && input.isMenuOptionsPressed) || Input.GetKeyDown(KeyCode.O); } }
	public static bool MENU_UPGRADES { get { return (input != null && input.isMenuUpgradesPressed) || Input.GetKeyDown(KeyCode.U); } }
	public static bool RETURN_TO_LAST_SCENE { get { return (input != null && input.isMenuExitPressed) || Input.GetKeyDown(KeyCode.Escape); } }

    /// <summary>
    /// B must be held down while Q or W is newly pressed, with C held as well.
    /// </summary>
    public static bool SETBACKGROUND1 { get { return CHEATENABLER && Input.GetKey(KeyCode.B) && Input.GetKeyDown(KeyCode.Q); } }
    public static bool SETBACKGROUND2 { get { return CHEATENABLER && Input.GetKey(KeyCode.B) && Input.GetKeyDown(KeyCode.W); } }

	/// <summary>
	/// V also drives AUTOFINISHLEVEL, so C+V reports both on the same frame.
	/// </summary>
	public static bool MONEYCHEAT { get{ return CHEATENABLER && (Input.GetKeyDown(KeyCode.V) || Input.GetKeyDown(KeyCode.U));}}
	public static bool KILL_PLAYER { get{ return CHEATENABLER && Input.GetKeyDown(KeyCode.K);}}
	public static bool AUTOFINISHLEVEL { get{ return CHEATENABLER && Input.GetKeyDown(KeyCode.V);}}

	/// <summary>
	/// Movement uses GetKey, so it stays true while held. T/F/G/H form a second cluster alongside
	/// WASD and the arrows, and none of these properties reads the gamepad.
	/// </summary>
	public static bool PLAYER_MOVE_UP { get{ return Input.GetKey(KeyCode.W) || Input.GetKey(KeyCode.UpArrow) || Input.GetKey(KeyCode.T);}}
	public static bool PLAYER_MOVE_DOWN { get{ return Input.GetKey(KeyCode.S) || Input.GetKey(KeyCode.DownArrow) || Input.GetKey(KeyCode.G);}}
	public static bool PLAYER_MOVE_RIGHT { get{ return Input.GetKey(KeyCode.D) || Input.GetKey(KeyCode.RightArrow) || Input.GetKey(KeyCode.H);}}
	public static bool PLAYER_MOVE_LEFT { get{ return Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.LeftArrow) || Input.GetKey(KeyCode.F);}}

	/// <summary>
	/// Firing comes only from the mouse button, not from the keyboard or the gamepad.
	/// </summary>
	public static bool PLAYER_SHOOT
	{
		get { return FlxG.mouse.pressed; }
	}

	public static float AIM_DIRECTION(float x,float y)
	{
		float aim_direction = 0;
	   // Passes the mouse position as the first point and the given x,y as the second point to
	   // PH.angleTowards.
	   aim_direction = PH.angleTowards(FlxG.mouse.x,FlxG.mouse.y,x,y);
		return aim_direction;
	}

	public static bool PLAYER_SPECIAL_ACTIVATE
	{		
		// FORCE_PLAYER_SPECIAL_ACTIVATE lets other code hold the special active without any input.
		// Nothing here clears it.
		get { return FlxG.mouse.pressedRight || Input.GetKey(KeyCode.Space) || FORCE_PLAYER_SPECIAL_ACTIVATE; }
	}
}
