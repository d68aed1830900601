using UnityEngine;
using Rewired;
using Rewired.Dev;

/// <summary>
/// Each constant must equal the id of its action in the Rewired Input Manager. Rewired matches
/// actions by these numbers, not by name.
/// </summary>
public static class GGRewiredActions {

    #region Actions

    #region Category: Menu

    /// <summary>
    /// Menu ids are neither contiguous nor in declaration order. Change one only together with the
    /// matching action in the input data.
    /// </summary>
    [ActionIdFieldInfo(categoryName = "Menu", friendlyName = "Move Left")]
    public const int Menu_Move_Left = 6; // Assign in Unity or the Rewired Input Manager.

    [ActionIdFieldInfo(categoryName = "Menu", friendlyName = "Move Right")]
    public const int Menu_Move_Right = 7; // Assign in Unity or the Rewired Input Manager.

    [ActionIdFieldInfo(categoryName = "Menu", friendlyName = "Move Down")]
    public const int Menu_Move_Down = 28; // Assign in Unity or the Rewired Input Manager.

    [ActionIdFieldInfo(categoryName = "Menu", friendlyName = "Move Up")]
    public const int Menu_Move_Up = 26; // Assign in Unity or the Rewired Input Manager.

    [ActionIdFieldInfo(categoryName = "Menu", friendlyName = "Scroll Left")]
    public const int Menu_Scroll_Left = 22; // Assign in Unity or the Rewired Input Manager.

    [ActionIdFieldInfo(categoryName = "Menu", friendlyName = "Scroll Right")]
    public const int Menu_Scroll_Right = 23; // Assign in Unity or the Rewired Input Manager.

    [ActionIdFieldInfo(categoryName = "Menu", friendlyName = "Upgrades")]
    public const int Menu_Upgrades = 24; // Assign in Unity or the Rewired Input Manager.

    [ActionIdFieldInfo(categoryName = "Menu", friendlyName = "Options")]
    public const int Menu_Options = 25; // Assign in Unity or the Rewired Input Manager.

    [ActionIdFieldInfo(categoryName = "Menu", friendlyName = "Confirm")]
    public const int Menu_Confirm = 8; // Assign in Unity or the Rewired Input Manager.

    [ActionIdFieldInfo(categoryName = "Menu", friendlyName = "Cancel")]
    public const int Menu_Cancel = 9; // Assign in Unity or the Rewired Input Manager.

    [ActionIdFieldInfo(categoryName = "Menu", friendlyName = "Exit")]
    public const int Menu_Exit = 10; // Assign in Unity or the Rewired Input Manager.

    #endregion Category: Menu

    #region Category: Game

    /// <summary>
    /// Game actions use ids 0 to 5 and 17 to 19. New actions must not reuse an id from either
    /// category.
    /// </summary>
    [ActionIdFieldInfo(categoryName = "Game", friendlyName = "Shoot")]
    public const int Game_Shoot = 0; // Assign in Unity or the Rewired Input Manager.

    [ActionIdFieldInfo(categoryName = "Game", friendlyName = "Special")]
    public const int Game_Special = 1; // Assign in Unity or the Rewired Input Manager.

    /// <summary>
    /// Each movement and aim axis is a separate action, so vertical and horizontal are read
    /// independently.
    /// </summary>
    [ActionIdFieldInfo(categoryName = "Game", friendlyName = "Move Vertical")]
    public const int Game_Move_Vertical = 2; // Assign in Unity or the Rewired Input Manager.

    [ActionIdFieldInfo(categoryName = "Game", friendlyName = "Move Horizontal")]
    public const int Game_Move_Horizontal = 3; // Assign in Unity or the Rewired Input Manager.

    [ActionIdFieldInfo(categoryName = "Game", friendlyName = "Aim Vertical")]
    public const int Game_Aim_Vertical = 4; // Assign in Unity or the Rewired Input Manager.

    [ActionIdFieldInfo(categoryName = "Game", friendlyName = "Aim Horizontal")]
    public const int Game_Aim_Horizontal = 5; // Assign in Unity or the Rewired Input Manager.

    /// <summary>
    /// The Game Confirm, Back and Options actions are separate from their Menu counterparts, so
    /// they can be bound differently.
    /// </summary>
    [ActionIdFieldInfo(categoryName = "Game", friendlyName = "Game Confirm")]
    public const int Game_Confirm = 17; // Assign in Unity or the Rewired Input Manager.

    [ActionIdFieldInfo(categoryName = "Game", friendlyName = "Game Back")]
    public const int Game_Back = 18; // Assign in Unity or the Rewired Input Manager.

    [ActionIdFieldInfo(categoryName = "Game", friendlyName = "Game Options")]
    public const int Game_Options = 19; // Assign in Unity or the Rewired Input Manager.

    #endregion Category: Game

    #endregion Actions
}
