/*
 * Each action id is an integer constant in the nested Action class, grouped by region into Game
 * and Menu categories. Each constant carries an ActionIdFieldInfo attribute giving its category
 * and display name. Callers use these constants in place of literal ids.
 */
using Rewired.Dev;

/// <summary>
/// Action ids of the Rewired input setup, under the names the input code reads. The ids are the ones
/// GGRewiredActions gives the same actions; Resources/Rewired/DefaultMap binds keys to them.
/// </summary>
public static class RewiredConsts {

    public static class Action {

        #region Category: Game

        /// <summary>
        /// The attribute's friendlyName is the display label, and the field name is what the code
        /// reads. They can differ: Aim_Shoot_Vertical is labelled "Aim Vertical".
        /// </summary>
        [ActionIdFieldInfo(categoryName = "Game", friendlyName = "Shoot")]
        public const int Shoot = 0;

        [ActionIdFieldInfo(categoryName = "Game", friendlyName = "Special")]
        public const int Special = 1;

        [ActionIdFieldInfo(categoryName = "Game", friendlyName = "Move Vertical")]
        public const int Move_Vertical = 2;

        [ActionIdFieldInfo(categoryName = "Game", friendlyName = "Move Horizontal")]
        public const int Move_Horizontal = 3;

        [ActionIdFieldInfo(categoryName = "Game", friendlyName = "Aim Vertical")]
        public const int Aim_Shoot_Vertical = 4;

        [ActionIdFieldInfo(categoryName = "Game", friendlyName = "Aim Horizontal")]
        public const int Aim_Shoot_Horizontal = 5;

        #endregion Category: Game

        #region Category: Menu

        /// <summary>
        /// Menu ids are not contiguous. They run 6 to 10, then jump to 22, so each value is an id
        /// in its own right and must not be renumbered to close the gaps.
        /// </summary>
        [ActionIdFieldInfo(categoryName = "Menu", friendlyName = "Move Left")]
        public const int UI_Navigate_Left = 6;

        [ActionIdFieldInfo(categoryName = "Menu", friendlyName = "Move Right")]
        public const int UI_Navigate_Right = 7;

        [ActionIdFieldInfo(categoryName = "Menu", friendlyName = "Confirm")]
        public const int UI_Confirm = 8;

        [ActionIdFieldInfo(categoryName = "Menu", friendlyName = "Cancel")]
        public const int UI_Cancel = 9;

        [ActionIdFieldInfo(categoryName = "Menu", friendlyName = "Exit")]
        public const int UI_Exit = 10;

        [ActionIdFieldInfo(categoryName = "Menu", friendlyName = "Scroll Left")]
        public const int UI_Shift_Tab_Left = 22;

        [ActionIdFieldInfo(categoryName = "Menu", friendlyName = "Scroll Right")]
        public const int UI_Shift_Tab_Right = 23;

        [ActionIdFieldInfo(categoryName = "Menu", friendlyName = "Upgrades")]
        public const int UI_Upgrades = 24;

        [ActionIdFieldInfo(categoryName = "Menu", friendlyName = "Options")]
        public const int UI_Options = 25;

        [ActionIdFieldInfo(categoryName = "Menu", friendlyName = "Move Up")]
        public const int UI_Navigate_Up = 26;

        /// <summary>
        /// Down is 28, not 27; no constant here uses 27.
        /// </summary>
        [ActionIdFieldInfo(categoryName = "Menu", friendlyName = "Move Down")]
        public const int UI_Navigate_Down = 28;

        #endregion Category: Menu
    }
}
