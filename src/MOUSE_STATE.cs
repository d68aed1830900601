/// <summary>
/// Nine cursor and mouse states, from plain cursor through clickable variants to dragging; default
/// CURSOR.
/// </summary>
public enum MOUSE_STATE {
    CURSOR,
    CURSOR_ANIMATED,
    MOUSE_NORMAL,
    MOUSE_LEFT_BUTTON_CLICKABLE,
    MOUSE_LEFT_BUTTON_CLICKABLE_ACCEPT,
    MOUSE_LEFT_BUTTON_CLICKABLE_BACK,
    MOUSE_LEFT_BUTTON_CLICKABLE_DRAGGABLE,
    MOUSE_DRAGGING,
    MOUSE_LEFT_BUTTON_CLICK_TO_START
}
