/*
 * Wraps one Rewired player and turns its actions into game queries: which controller kinds are
 * attached, which one was used last, aim and movement angles, direction presses and menu presses.
 * Initialize must run before any query reads real input; until then rewiredPlayer is null and the
 * queries return false, zero or the stored aim angle. Initialize looks the player up by id, builds
 * the attached-controller flags and subscribes to connect and disconnect events so those flags
 * stay current. UpdateActiveController is separate: the owner calls it to refresh
 * activeControllerType, which raises ActiveControllerChanged. The stick-press getters share
 * per-axis latch state, so reading one changes what later reads return.
 */
using UnityEngine;
using System;
using Rewired;

public class GamePlayerInput {
    public string name;

    /// <summary>
    /// Raised only from the activeControllerType setter, and only when the stored value really
    /// changes.
    /// </summary>
    public event ActiveControllerChangedHandler ActiveControllerChanged;
    public delegate void ActiveControllerChangedHandler ();

    public bool enabled {
        get {
            return m_enabled;
        }

        set {
            if ( m_enabled != value ) {
                m_enabled = value;
            }
        }
    }

    public GameInputType activeControllerType {
        get {
            return m_activeControllerType;
        }

        // The early return keeps repeated UpdateActiveController calls with the same controller
        // from raising the event again.
        private set {
            if ( m_activeControllerType == value ) {
                return;
            }

            m_activeControllerType = value;

            if ( ActiveControllerChanged != null ) {
                ActiveControllerChanged ();
            }
        }
    }

    /// <summary>
    /// Unlike activeControllerType, this is a set of flags and can hold several controller kinds at
    /// once, such as Keyboard and Joystick.
    /// </summary>
    public GameInputType type {
        get {
            return inputType;
        }
    }

    protected int rewiredPlayerId;

    protected GameInputType inputType;

    protected Rewired.Player rewiredPlayer;

    protected int rewiredControllerId;

    private bool m_enabled;

    private GameInputType m_activeControllerType;

    /// <summary>
    /// Seconds a stick must stay pushed before a held direction reports another press.
    /// </summary>
    private static float resetPressedTime = 0.2f;
    
    /// <summary>
    /// Returned by getAimAngle while there is no aim input, so the aim holds its last direction.
    /// </summary>
    private float lastAimingAngle;

    /// <summary>
    /// Latches for the stick-press getters: up and down share the vertical pair, and left and right
    /// share the horizontal pair.
    /// </summary>
    private bool movedHorizontalWithStick;
    private float timeSinceMovedHorizontalWithStick;
    private bool movedVerticalWithStick;
    private float timeSinceMovedVerticalWithStick;

    /// <summary>
    /// Only stores the id; the Rewired player is looked up in Initialize.
    /// </summary>
    public GamePlayerInput ( int rewiredPlayerId ) {
        this.rewiredPlayerId = rewiredPlayerId;
    }

    public void UpdateActiveController () {
        if ( rewiredPlayer == null ) {
            activeControllerType = GameInputType.None;
            return;
        }

        Controller controller = rewiredPlayer.controllers.GetLastActiveController ();

        if ( controller == null ) {
            activeControllerType = GameInputType.None;
            return;
        }

        // This global flag follows whether any joystick is assigned to the player, not which
        // controller was used last, so it is set to true even when the keyboard was used last.
        if ( rewiredPlayer.controllers.joystickCount > 0 ) {
            Const.GAMEPAD_ONLY_VERSION = true;
        }
        else {
            Const.GAMEPAD_ONLY_VERSION = false;
        }

        // Any other controller type leaves activeControllerType unchanged.
        switch ( controller.type ) {
            case Rewired.ControllerType.Joystick:
                activeControllerType = GameInputType.Joystick;
                break;
            case Rewired.ControllerType.Keyboard:
                activeControllerType = GameInputType.Keyboard;
                break;
            case Rewired.ControllerType.Mouse:
                activeControllerType = GameInputType.Mouse;
                break;
        }
    }

    public bool HasInput ( GameInputType type ) {
        // True if any bit of type is also set in inputType; with inputType Keyboard|Joystick,
        // passing Mouse gives false, and passing None always gives false.
        return ( inputType & type ) > 0;
    }

    public void Initialize () {
        rewiredPlayer = ReInput.players.GetPlayer ( rewiredPlayerId );

        // Without a player, no connect or disconnect handler is attached and inputType stays
        // as it was.
        if ( rewiredPlayer == null ) {
            return;
        }

        UpdateGameInputType ();

        // inputType is refreshed only here and on connect or disconnect.
        ReInput.ControllerConnectedEvent += OnControllerConnectedOrDisconnected;
        ReInput.ControllerDisconnectedEvent += OnControllerConnectedOrDisconnected;
    }

    private void UpdateGameInputType () {
        // Cleared first so that a controller that has gone away drops out of the flags.
        inputType = GameInputType.None;

        if ( rewiredPlayer == null ) {
            return;
        }

        if ( rewiredPlayer.controllers.ContainsController<Rewired.Mouse> ( 0 ) ) {
            inputType |= GameInputType.Mouse;
        }

        if ( rewiredPlayer.controllers.ContainsController<Rewired.Keyboard> ( 0 ) ) {
            inputType |= GameInputType.Keyboard;
        }

        if ( rewiredPlayer.controllers.joystickCount > 0 ) {
            inputType |= GameInputType.Joystick;
        }
    }

    /// <summary>
    /// Ignores args and rebuilds the flags from scratch, for any controller event, not only those
    /// of this player.
    /// </summary>
    private void OnControllerConnectedOrDisconnected ( Rewired.ControllerStatusChangedEventArgs args ) {
        UpdateGameInputType ();
    }

    #region Special

    public bool isAiming {
        get {
            if ( rewiredPlayer == null ) {
                return false;
            }

            // With a joystick attached, aiming needs the aim stick off center, even if the mouse
            // was used last; without one, aiming is always on.
            if ( HasInput ( GameInputType.Joystick ) ) {
                return rewiredPlayer.GetAxis2D ( RewiredConsts.Action.Aim_Shoot_Horizontal, RewiredConsts.Action.Aim_Shoot_Vertical ).sqrMagnitude > 0;
            }

            return true;
        }
    }


    /// <summary>
    /// Returns signed degrees measured from Vector2.left, from the negated aim direction, which is
    /// also what the mouse branch's relativePosition minus mouse point gives. Tilting the stick
    /// right gives relative (-1,0) and 0 degrees; up gives (0,-1), a cross z of 1 and -90; down
    /// gives +90; left gives 180. If neither branch applies, such as keyboard only, relative stays
    /// Vector2.left and the result is 0.
    /// </summary>
    public float getAimAngle ( Vector2 relativePosition ) {
        Vector2 relative = Vector2.left;

        if ( rewiredPlayer == null || !isAiming ) {
            return lastAimingAngle;
        }
        else { 
            if ( m_activeControllerType == GameInputType.Joystick ) {
                relative = - rewiredPlayer.GetAxis2D ( RewiredConsts.Action.Aim_Shoot_Horizontal, RewiredConsts.Action.Aim_Shoot_Vertical );
            }
            else if ( HasInput ( GameInputType.Mouse ) ) {
                relative = relativePosition - (Vector2)Camera.main.ScreenToWorldPoint ( Input.mousePosition );
            }
        }

        // Vectors shorter than 0.7 are zeroed, and Vector2.Angle of a zero vector is 0. So a small
        // stick tilt, or a mouse within 0.7 world units of relativePosition, stores and returns 0
        // instead of the last angle.
        float deadzone = 0.7f;

        Vector2 axis = new Vector2 ( relative.x, relative.y );
        if ( axis.magnitude < deadzone ) {
            axis = Vector2.zero;
        }

        relative.x = axis.x;
        relative.y = axis.y;

        float angleToLeft = Vector2.Angle ( Vector2.left, relative );
        Vector3 cross = Vector3.Cross ( Vector2.left, relative );

        // The cross product's z sign separates clockwise from counterclockwise, because
        // Vector2.Angle alone is unsigned (0 to 180).
        lastAimingAngle = cross.z > 0 ? - angleToLeft : angleToLeft;
        return lastAimingAngle;
    }

    public bool isMoving {
        get {
            if ( rewiredPlayer == null ) {
                return false;
            }

            // With a joystick the move stick must be off center; keyboard or mouse alone counts as
            // always moving.
            if ( HasInput ( GameInputType.Joystick ) ) {
                return rewiredPlayer.GetAxis2D ( RewiredConsts.Action.Move_Horizontal, RewiredConsts.Action.Move_Vertical ).sqrMagnitude > 0;
            }
            else if ( HasInput ( GameInputType.Keyboard ) || HasInput ( GameInputType.Mouse ) ) {
                return true;
            }

            return false;
        }
    }

    /// <summary>
    /// relativePosition is not used; the move stick alone sets the angle, with the same sign rules
    /// as getAimAngle. A stick at (0.8,0) gives 0 degrees, while (0.4,0.4), of length about 0.57,
    /// falls in the dead zone and gives 0 too.
    /// </summary>
    public float getMovementAngle ( Vector2 relativePosition ) {
        Vector2 relative = Vector2.left;

        if ( rewiredPlayer == null || !isMoving ) {
            return 0f;
        }
        else {
            relative = -rewiredPlayer.GetAxis2D ( RewiredConsts.Action.Move_Horizontal, RewiredConsts.Action.Move_Vertical );
        }

        float deadzone = 0.7f;

        Vector2 axis = new Vector2 ( relative.x, relative.y );
        if ( axis.magnitude < deadzone ) {
            axis = Vector2.zero;
        }

        relative.x = axis.x;
        relative.y = axis.y;

        float angleToLeft = Vector2.Angle ( Vector2.left, relative );
        Vector3 cross = Vector3.Cross ( Vector2.left, relative );


        float angle = cross.z > 0 ? - angleToLeft : angleToLeft;
        return angle;
    }

    public bool isMoveUpPressedWithStick {
        get {
            if ( rewiredPlayer == null ) {
                return false;
            }

            float moveUpPressed = rewiredPlayer.GetAxis ( RewiredConsts.Action.Move_Vertical );

            // Past 0.5 the getter returns true once, then again only after more than
            // resetPressedTime while held. For example, axis 0.8 gives true at t=1.0, false at
            // t=1.1 and true at t=1.25. A read sets the timestamp, so a second read in the same
            // frame returns false.
            if ( moveUpPressed > 0.5f ) {
                if ( !movedVerticalWithStick || ( Time.time - timeSinceMovedVerticalWithStick ) > resetPressedTime ) {
                    movedVerticalWithStick = true;
                    timeSinceMovedVerticalWithStick = Time.time;
                    return true;
                }
            }
            else if ( moveUpPressed > -0.1f ) {
                movedVerticalWithStick = false;
            }

            return false;
        }
    }

    public bool isMoveDownPressedWithStick {
        get {
            if ( rewiredPlayer == null ) {
                return false;
            }

            float moveDownPressed = rewiredPlayer.GetAxis ( RewiredConsts.Action.Move_Vertical );

            // Mirror of the up getter on the same vertical latch: fires below -0.5 and clears once
            // the axis is back below 0.1.
            if ( moveDownPressed < -0.5f ) {
                if ( !movedVerticalWithStick || ( Time.time - timeSinceMovedVerticalWithStick ) > resetPressedTime ) {
                    movedVerticalWithStick = true;
                    timeSinceMovedVerticalWithStick = Time.time;
                    return true;
                }
            }
            else if ( moveDownPressed < 0.1f ) {
                movedVerticalWithStick = false;
            }

            return false;
        }
    }

    public bool isMoveRightPressedWithStick {
        get {
            if ( rewiredPlayer == null ) {
                return false;
            }

            float moveRightPressed = rewiredPlayer.GetAxis ( RewiredConsts.Action.Move_Horizontal );

            // Same repeat rule as the vertical getters, using the horizontal latch and timestamp.
            if ( moveRightPressed > 0.5f ) {
                if ( !movedHorizontalWithStick || ( Time.time - timeSinceMovedHorizontalWithStick ) > resetPressedTime ) {
                    movedHorizontalWithStick = true;
                    timeSinceMovedHorizontalWithStick = Time.time;
                    return true;
                }
            }
            else if ( moveRightPressed > -0.1f ) {
                movedHorizontalWithStick = false;
            }

            return false;
        }
    }

    public bool isMoveLeftPressedWithStick {
        get {
            if ( rewiredPlayer == null ) {
                return false;
            }

            float moveLeftPressed = rewiredPlayer.GetAxis ( RewiredConsts.Action.Move_Horizontal );

            // Mirror of the right getter on the shared horizontal latch: fires below -0.5 and
            // clears once the axis is back below 0.1.
            if ( moveLeftPressed < -0.5f ) {
                if ( !movedHorizontalWithStick || ( Time.time - timeSinceMovedHorizontalWithStick ) > resetPressedTime ) {
                    movedHorizontalWithStick = true;
                    timeSinceMovedHorizontalWithStick = Time.time;                    
                    return true;
                }
            }
            else if ( moveLeftPressed < 0.1f ) {
                movedHorizontalWithStick = false;
            }

            return false;
        }
    }

    public bool isMoveUpPressed {
        get {
            // Reports any nonzero push with no threshold or repeat timing, unlike the stick-press
            // getters.
            return rewiredPlayer == null ? false : rewiredPlayer.GetAxis ( RewiredConsts.Action.Move_Vertical ) > 0f;
        }
    }

    public bool isMoveDownPressed {
        get {
            return rewiredPlayer == null ? false : rewiredPlayer.GetAxis ( RewiredConsts.Action.Move_Vertical ) < 0f;
        }
    }

    public bool isMoveRightPressed {
        get {
            return rewiredPlayer == null ? false : rewiredPlayer.GetAxis ( RewiredConsts.Action.Move_Horizontal ) > 0f;
        }
    }

    public bool isMoveLeftPressed {
        get {
            return rewiredPlayer == null ? false : rewiredPlayer.GetAxis ( RewiredConsts.Action.Move_Horizontal ) < 0f;
        }
    }

    public bool isShootPressed {
        get {
            return rewiredPlayer == null ? false : rewiredPlayer.GetButton ( RewiredConsts.Action.Shoot );
        }
    }

    public bool isSpecialPressed {
        get {
            return rewiredPlayer == null ? false : rewiredPlayer.GetButton ( RewiredConsts.Action.Special );
        }
    }

    public float moveVerticalForce {
        get {
            // Raw axis value, or 0 when there is no player.
            return rewiredPlayer == null ? 0 : rewiredPlayer.GetAxis ( RewiredConsts.Action.Move_Vertical );
        }
    }

    public float moveHorizontalForce {
        get {
            return rewiredPlayer == null ? 0 : rewiredPlayer.GetAxis ( RewiredConsts.Action.Move_Horizontal );
        }
    }

    #endregion

    #region INTERFACE

    public bool isMenuMoveUpPressed {
        get {
            // Because of the short circuit, the stick getter, and with it the latch update, runs
            // only on frames when the navigate button was not pressed.
            return rewiredPlayer == null ? false : rewiredPlayer.GetButtonDown ( RewiredConsts.Action.UI_Navigate_Up ) || isMoveUpPressedWithStick;
        }
    }
    public bool isMenuMoveDownPressed {
        get {
            return rewiredPlayer == null ? false : rewiredPlayer.GetButtonDown ( RewiredConsts.Action.UI_Navigate_Down ) || isMoveDownPressedWithStick;
        }
    }
    public bool isMenuMoveRightPressed {
        get {
            return rewiredPlayer == null ? false : rewiredPlayer.GetButtonDown ( RewiredConsts.Action.UI_Navigate_Right ) || isMoveRightPressedWithStick;
        }
    }
    public bool isMenuMoveLeftPressed {
        get {
            return rewiredPlayer == null ? false : rewiredPlayer.GetButtonDown ( RewiredConsts.Action.UI_Navigate_Left ) || isMoveLeftPressedWithStick;
        }
    }
    public bool isMenuScrollRightPressed {
        get {
            // Button only, with no stick fallback, unlike the four direction getters above.
            return rewiredPlayer == null ? false : rewiredPlayer.GetButtonDown ( RewiredConsts.Action.UI_Shift_Tab_Right );
        }
    }
    public bool isMenuScrollLeftPressed {
        get {
            return rewiredPlayer == null ? false : rewiredPlayer.GetButtonDown ( RewiredConsts.Action.UI_Shift_Tab_Left );
        }
    }
    public bool isMenuConfirmPressed {
        get {
            return rewiredPlayer == null ? false : rewiredPlayer.GetButtonDown ( RewiredConsts.Action.UI_Confirm );
        }
    }
    public bool isMenuExitPressed {
        get {
            return rewiredPlayer == null ? false : rewiredPlayer.GetButtonDown ( RewiredConsts.Action.UI_Exit );
        }
    }
    public bool isMenuCancelPressed {
        get {
            return rewiredPlayer == null ? false : rewiredPlayer.GetButtonDown ( RewiredConsts.Action.UI_Cancel );
        }
    }
    public bool isMenuOptionsPressed {
        get {
            return rewiredPlayer == null ? false : rewiredPlayer.GetButtonDown ( RewiredConsts.Action.UI_Options );
        }
    }
    public bool isMenuUpgradesPressed {
        get {
            return rewiredPlayer == null ? false : rewiredPlayer.GetButtonDown ( RewiredConsts.Action.UI_Upgrades );
        }
    }

    public bool isAnythingPressed {
        get {
            // True while any button is held, not only on the frame it goes down.
            return rewiredPlayer == null ? false : rewiredPlayer.GetAnyButton ();
        }
    }

    #endregion
}
