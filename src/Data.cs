/*
 * Holds the game's asset references in two forms: static string paths for fonts, images, text
 * files and level files, shared by the whole program, and Sprite and Sprite[] fields on the Data
 * component that Unity fills from the Inspector. Other code reaches the component through the
 * static instance property, which forwards to FlxG.state.data on every read, so the Data object in
 * use is whichever one that reference holds at the time. The single method, setChopperPreviews,
 * gathers the twenty SpritePlayerChopper arrays from that instance into the SpritePlayerChoppers
 * list. Nothing else in the class assigns that list, so it is null until the method runs. The four
 * edge lists and their combined list are static and start empty, and nothing here fills them.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// As a MonoBehaviour, Data lives as a component on a GameObject and is not created with new. Unity
/// serializes its public instance fields, so each Sprite or Sprite[] field holds what was assigned
/// in the Inspector, and an unassigned Sprite reference is null. Static fields belong to the type,
/// are not serialized and are the same for every Data component. Renaming a public instance field
/// drops its stored Inspector assignment, while renaming a static field only breaks code that
/// refers to it.
/// </summary>
public class Data : MonoBehaviour {

    /// <summary>
    /// Seven language icon sprites, one for each language that also has a Font string below.
    /// Nothing in this class links an icon to its font, so adding a language means adding both a
    /// sprite field here and a font string, and wiring the pair up outside this class.
    /// </summary>
    public Sprite SpriteLanguageIconEnglish;
    public Sprite SpriteLanguageIconSpanish;
    public Sprite SpriteLanguageIconGerman;
    public Sprite SpriteLanguageIconFrench;
    public Sprite SpriteLanguageIconJapanese;
    public Sprite SpriteLanguageIconChinese;
    public Sprite SpriteLanguageIconRussian;

    public Sprite SpriteRankFrame;

    /// <summary>
    /// Static lists created once, when the type is initialized, and shared by every Data component
    /// and every scene. They are not serialized and are not reset when a scene loads, so anything
    /// added stays until code removes it. They start empty and nothing in this class adds to them,
    /// so code that reads them before they are filled gets zero points, not null.
    /// </summary>
    public static List<Point> topEdgeCoordinates = new List<Point>();
    public static List<Point> bottomEdgeCoordinates = new List<Point>();
    public static List<Point> leftEdgeCoordinates = new List<Point>();
    public static List<Point> rightEdgeCoordinates = new List<Point>();
    /// <summary>
    /// These points are kept apart from the four side lists above, and nothing here builds this
    /// list from them. Code that changes one side list has to update this list as well if the two
    /// are to stay consistent. The order stated in the trailing comment holds only if whoever
    /// appends follows it.
    /// </summary>
    public static List<Point> allEdgesCoordinages = new List<Point>();//all point added together left top right bottom.

    //LOCALIZATION LIST
    public static string FontEnglish = "English SDF Pop Warner";
    /// <summary>
    /// Static field initializers run in textual order, so FontEnglish already holds its value when
    /// this line copies it. If FontEnglish were moved below these lines, FontSpanish, FontGerman
    /// and FontFrench would copy null. The copy is taken once: later code that assigns a new string
    /// to FontEnglish leaves these three with the old name. For example, after setting FontEnglish
    /// to another font at runtime, FontFrench still equals the original English font name.
    /// </summary>
    public static string FontSpanish = FontEnglish;
    public static string FontGerman = FontEnglish;
    public static string FontFrench = FontEnglish;
    /// <summary>
    /// Japanese, Russian and Chinese each get their own literal instead of reusing FontEnglish.
    /// Changing FontEnglish leaves them untouched, and each must be edited on its own.
    /// </summary>
    public static string FontJapanese = "Japanese SDF2";
    public static string FontRussian = "Russian SDF";
    public static string FontChinese = "chinese simple SDF";
    public static string FontBombard = string.Empty;
    public static string FontRead = string.Empty;
    /// <summary>
    /// HUD button paths. Each is a plain string with no file extension, and nothing in this class
    /// loads it. Most have a sprite field of matching name in the end-screen button block further
    /// down, such as SpriteSubmitHighscoreButton. The string and the sprite are unrelated fields:
    /// assigning the sprite in the Inspector does not change the path, and editing the path does
    /// not change the sprite.
    /// </summary>
    public static string ImgSubmitHighscoreButton = "_data/graphics/hud/submithighscorebutton";
    public static string ImgEndNextButton = "_data/graphics/hud/endnextbutton";
    public static string ImgRetryButton = "_data/graphics/hud/retrybutton";
    public static string ImgEndRetryButton = "_data/graphics/hud/endretrybutton";
    public static string ImgSmallMapButton = "_data/graphics/hud/smallmapbutton";
    public static string ImgSmallShopButton = "_data/graphics/hud/smallshopbutton";
    public static string ImgEndMoreGamesButton = "_data/graphics/hud/endmoregamesbutton";
    public static string ImgLevelProgressBar = "_data/graphics/hud/levelprogressbar";
    public static string ImgLevelProgressBKG = "_data/graphics/hud/levelprogressbkg";

    /// <summary>
    /// Boss 2 counter-part paths come in normal/damage pairs: the same stem, with a damage suffix
    /// on the second. The SpriteEnemyBoss2PartCounter fields lower in the class follow the same
    /// six-name pattern. Renaming one asset means changing both strings of its pair.
    /// </summary>
    public static string ImgEnemyBoss2PartCounterBullet = "_data/graphics/boss2_part_counterbullet";
    public static string ImgEnemyBoss2PartCounterBulletDamage = "_data/graphics/boss2_part_counterbulletdamage";
    public static string ImgEnemyBoss2PartCounterStar = "_data/graphics/boss2_part_counterstar";
    public static string ImgEnemyBoss2PartCounterStarDamage = "_data/graphics/boss2_part_counterstardamage";
    public static string ImgEnemyBoss2PartCounterPoison = "_data/graphics/boss2_part_counterpoison";
    public static string ImgEnemyBoss2PartCounterPoisonDamage = "_data/graphics/boss2_part_counterpoisondamage";
    /// <summary>
    /// Boss 1 part paths. SpriteEnemyBoss1PartShield and SpriteEnemyBoss1PartExplode further down
    /// are independent Sprite fields that only share these names.
    /// </summary>
    public static string ImgEnemyBoss1PartShield = "_data/graphics/boss1_basic_bubble_shield";
    public static string ImgEnemyBoss1PartExplode = "_data/graphics/boss1_basic_bubble_exploding";
    public static string ImgBoss2Damaged = "_data/graphics/boss2_damage";
    public static string ImgBoss2PartNormal = "_data/graphics/boss2_part_normal";
    public static string ImgBoss2PartExploding = "_data/graphics/boss2_part_exploding";
    public static string ImgBoss2PartExplodingStar = "_data/graphics/boss2_part_exploding_star";
    public static string ImgBoss2PartPoison = "_data/graphics/boss2_part_exploding_poison";

    /// <summary>
    /// Path prefixes differ. This entry and the level backgrounds sit under _data/windows/graphics,
    /// while most images use _data/graphics. Nothing here builds paths from a shared root, so
    /// moving an asset between folders means editing the exact prefix in its string.
    /// </summary>
    public static string ImgNukeExplosion = "_data/windows/graphics/nuke_explosion";
    public static string ImgLaserSubmarine = "_data/graphics/submarine";

    /// <summary>
    /// Submarine laser paths. Their sprite counterparts further down are
    /// SpriteLaserSubmarineCannon, SpriteLaserSubmarineCannonCharged and SpriteLaserSubmarineLaser.
    /// Only the charged cannon is declared as an array, so it can hold several sprites while its
    /// path here is a single string.
    /// </summary>
    public static string ImgLaserSubmarineCannon = "_data/graphics/submarine_laser";
    public static string ImgLaserSubmarineCannonCharged = "_data/graphics/submarine_laser_charged";
    public static string ImgLaserSubmarineLaser = "_data/graphics/laser_submarine_laser";

    /// <summary>
    /// Minigun bullet paths for levels 2 and 3. The level 1 path, ImgMinigunBullet1, is declared
    /// separately much further down. The Sprite fields SpriteMinigunBullet1 to SpriteMinigunBullet3
    /// sit together in the sprite block, so a search by name finds all six.
    /// </summary>
    public static string ImgMinigunBullet2 = "_data/graphics/minigunbullet_lvl2";
    public static string ImgMinigunBullet3 = "_data/graphics/minigunbullet_lvl3";

    /// <summary>
    /// The six New background paths have sprite counterparts named SpriteLevelBackgroundNew1 to
    /// New6. Those are scattered through the sprite block: New3 and New2 sit together, New5 and
    /// New6 together, and New4 and New1 later. Search by name when changing any of them.
    /// </summary>
    public static string ImgLevelBackgroundNew1 = "_data/windows/graphics/mape/2133";
    public static string ImgLevelBackgroundNew2 = "_data/windows/graphics/mape/2";
    public static string ImgLevelBackgroundNew3 = "_data/windows/graphics/mape/3";

    public static string ImgLevelBackgroundNew4 = "_data/windows/graphics/mape/4";
    public static string ImgLevelBackgroundNew5 = "_data/windows/graphics/mape/5";
    public static string ImgLevelBackgroundNew6 = "_data/windows/graphics/mape/6";

    /// <summary>
    /// Fifteen numbered level background paths. The number is only part of the field name and is
    /// never computed, so the path a field holds need not contain its own number, as the next lines
    /// show.
    /// </summary>
    public static string ImgLevelBackground1 = "_data/windows/graphics/mape/lvl1_zemlja";
    public static string ImgLevelBackground2 = "_data/windows/graphics/mape/lvl2_zemlja";
    /// <summary>
    /// ImgLevelBackground3 holds the same string as ImgLevelBackground2, so both name one asset.
    /// The fields are separate, so pointing level 3 at its own file means changing only this line.
    /// </summary>
    public static string ImgLevelBackground3 = "_data/windows/graphics/mape/lvl2_zemlja";
    public static string ImgLevelBackground4 = "_data/windows/graphics/mape/lvl4_zemlja";
    public static string ImgLevelBackground5 = "_data/windows/graphics/mape/lvl6_zemlja";
    /// <summary>
    /// ImgLevelBackground5 and ImgLevelBackground6 hold the same path string, so both currently
    /// name the same file.
    /// </summary>
    public static string ImgLevelBackground6 = "_data/windows/graphics/mape/lvl6_zemlja";
    public static string ImgLevelBackground7 = "_data/windows/graphics/mape/lvl7_zemlja";
    public static string ImgLevelBackground8 = "_data/windows/graphics/mape/lvl8_zemlja";
    public static string ImgLevelBackground9 = "_data/windows/graphics/mape/lvl9_zemlja";
    /// <summary>
    /// Same string as ImgLevelBackground2 and ImgLevelBackground3, so three fields now share one
    /// path, and each can still be edited independently.
    /// </summary>
    public static string ImgLevelBackground10 = "_data/windows/graphics/mape/lvl2_zemlja";
    public static string ImgLevelBackground11 = "_data/windows/graphics/mape/lvl11_zemlja";
    public static string ImgLevelBackground12 = "_data/windows/graphics/mape/lvl12_zemlja";

    /// <summary>
    /// Backgrounds 13 to 15 use named files, not numbered ones. ImgLevelBackground15 shares its
    /// stem with ImgLevelWaterBackground15, which changes only the final suffix.
    /// </summary>
    public static string ImgLevelBackground13 = "_data/windows/graphics/mape/lvlboss1";
    public static string ImgLevelBackground14 = "_data/windows/graphics/mape/lvlboss2";
    public static string ImgLevelBackground15 = "_data/windows/graphics/mape/lvlsurvival_zemlja";
    /// <summary>
    /// In this class, water background paths exist only for levels 2, 3, 4, 6, 7, 8, 9, 10, 12 and
    /// 15. Most pair with the ground path of the same level by swapping the last suffix in the file
    /// name.
    /// </summary>
    public static string ImgLevelWaterBackground2 = "_data/windows/graphics/mape/lvl2_voda";
    /// <summary>
    /// ImgLevelWaterBackground3 holds the same string as ImgLevelBackground2, the lvl2 file with
    /// the ground suffix, and not a file with the water suffix. ImgLevelWaterBackground10 further
    /// down holds that same string too.
    /// </summary>
    public static string ImgLevelWaterBackground3 = "_data/windows/graphics/mape/lvl2_zemlja";
    public static string ImgLevelWaterBackground4 = "_data/windows/graphics/mape/lvl4_voda";
    public static string ImgLevelWaterBackground6 = "_data/windows/graphics/mape/lvl6_voda";
    public static string ImgLevelWaterBackground7 = "_data/windows/graphics/mape/lvl7_voda";
    public static string ImgLevelWaterBackground8 = "_data/windows/graphics/mape/lvl8_voda";
    public static string ImgLevelWaterBackground9 = "_data/windows/graphics/mape/lvl9_voda";
    public static string ImgLevelWaterBackground10 = "_data/windows/graphics/mape/lvl2_zemlja";
    public static string ImgLevelWaterBackground12 = "_data/windows/graphics/mape/lvl12_voda";
    public static string ImgLevelWaterBackground15 = "_data/windows/graphics/mape/lvlsurvival_voda";
    /// <summary>
    /// Same path as ImgBasicTankBullet and ImgBigTankBullet. The three fields name one file but
    /// remain separately assignable.
    /// </summary>
    public static string ImgStarShipBullet = "_data/graphics/basic_tank_bullet";

    /// <summary>
    /// The cursor path is one string, while SpriteCursor in the sprite block is an array. The two
    /// are not connected in this class.
    /// </summary>
    public static string ImgCursor = "_data/graphics/cursors";
    /// <summary>
    /// Paths may contain spaces, as here and in ImgTeslaTower. The string must match the asset name
    /// character for character, space included.
    /// </summary>
    public static string ImgDamageAlarmTower = "_data/graphics/alarm tower damage";
    public static string ImgShieldGas = "_data/graphics/shield_gas";
    public static string ImgFortress = "_data/graphics/fortress";
    public static string ImgShieldGasDamage = "_data/graphics/shield_gas_damage";
    public static string ImgSpotlight = "_data/graphics/spotlight";
    public static string ImgQuickMenuBKG = "_data/graphics/hud/quickmenu_bkg";
    public static string ImgScoreTitle = "_data/graphics/hud/score";
    public static string ImgHUDBKG = "_data/graphics/hud/hud_bkg";
    public static string ImgNoticedIcon = "_data/graphics/noticed_icon";
    public static string ImgVictoryIcon = "_data/graphics/hud/victory_icon";
    public static string ImgPropelerPiece = "_data/graphics/propeler_piece";
    public static string ImgWrathSprite = "_data/graphics/wrath_sprite";
    public static string ImgAmmoGas = "_data/graphics/ammogas";
    public static string ImgEnemyBasicCamera = "_data/graphics/basic_camera";
    public static string ImgEnemyBasicCameraShadow = "_data/graphics/basic_camera_shadow";
    public static string ImgEnemyBasicCameraDamage = "_data/graphics/basic_camera_damage";
    public static string ImgFireGas = "_data/graphics/fire_gas";
    public static string ImgFireGasHit = "_data/graphics/fire_gas_hit";
    public static string ImgNotificationIcon = "_data/graphics/notification_icon";
    public static string ImgStoryNameBKG = "_data/graphics/hud/story_name_bkg";
    /// <summary>
    /// The three controls paths correspond by name to SpriteControlsArrow, SpriteControlsLMouse and
    /// SpriteControlsRMouse. The field ImgControlsArrow uses a file stem that differs from its own
    /// name, so search by field name, not file name.
    /// </summary>
    public static string ImgControlsArrow = "_data/graphics/hud/tutorial_keyboard";
    public static string ImgControlsLMouse = "_data/graphics/hud/tutorial_lmouse";
    public static string ImgControlsRMouse = "_data/graphics/hud/tutorial_rmouse";
    public static string ImgTargetArrow = "_data/graphics/hud/target_arrow";
    public static string ImgLifeIcon2 = "_data/graphics/hud/life2";
    public static string ImgDialogueGuide = "_data/graphics/hud/dialogue_guide";
    public static string ImgGoalBKG = "_data/graphics/hud/goal_bkg";
    public static string ImgIntroMSG2 = "_data/graphics/hud/intro_msg2";
    public static string ImgObjectives = "_data/graphics/hud/objectives";
    public static string ImgAvatarGeneral = "_data/graphics/hud/avatar_general";
    public static string ImgAvatarPresident = "_data/graphics/hud/avatar_president";
    public static string ImgAvatarLawyer = "_data/graphics/hud/avatar_lawyer";
    public static string ImgAvatarJohn = "_data/graphics/hud/avatar_john";
    public static string ImgAvatarSarah = "_data/graphics/hud/avatar_sarah";
    public static string ImgAvatarHelicopter = "_data/graphics/hud/avatar_helicopter";
    public static string ImgAchievementSliderBKG = "_data/graphics/hud/achievement_slider_bkg";
    public static string ImgAchievementSliderHandle = "_data/graphics/hud/achievement_slider_handle";
    public static string ImgLoreChest = "_data/graphics/hud/treasure";
    public static string ImgShopItemBKG = "_data/graphics/hud/upgrade_icon_bkg2";
    public static string ImgBuyUpgradeButton = "_data/graphics/hud/buy_button";
    public static string ImgBuyPreviewUpgradeButton = "_data/graphics/hud/buy_preview";
    public static string ImgAwardUpgradeUnlockedButton = "_data/graphics/hud/award_upgrade_unlocked";
    public static string ImgAwardMissionUnlocked = "_data/graphics/hud/award_mission_unlocked";
    public static string ImgAwardMissionUnlocked2 = "_data/graphics/hud/award_mission_unlocked2";
    public static string ImgReadSprite = "_data/graphics/hud/read_icon";
    public static string ImgAwardLoreUnlocked = "_data/graphics/hud/award_lore_unlocked";
    /// <summary>
    /// ImgArcadeBKG lives under _data/windows/graphics like the level backgrounds, unlike the HUD
    /// paths around it.
    /// </summary>
    public static string ImgArcadeBKG = "_data/windows/graphics/bkg2";
    /// <summary>
    /// Text asset paths sit in the middle of the image list. Like the images they carry no
    /// extension, unlike the .json image entries and the .oel level entries further down.
    /// </summary>
    public static string TextBossShape = "_data/text/boss_shape";
    public static string TextUpgrades = "_data/text/upgrades";
    public static string TextLores = "_data/text/lore";
    public static string TextStory = "_data/text/story";
    public static string TextNewStory = "_data/text/new_story";
    public static string TextAll = "_data/text/all texts";
    public static string ImgRankTitleBKG = "_data/graphics/hud/rank_title_bkg";
    public static string ImgRankBoxBKG = "_data/graphics/hud/rank_bkg";
    public static string ImgRankMedalBKG = "_data/graphics/hud/rank_medal_bkg";
    /// <summary>
    /// ImgAchievementIconBKG holds the same string as ImgAchievementBKG further down, so both refer
    /// to one file.
    /// </summary>
    public static string ImgAchievementIconBKG = "_data/graphics/hud/achievement_bkg";
    public static string ImgBadgeDescriptionBKG2 = "_data/graphics/hud/badge_description_bkg_2";
    public static string ImgMapStoryNext = "_data/graphics/hud/story_next";
    public static string ImgMapStoryPrevious = "_data/graphics/hud/story_prev";
    public static string ImgMapStorySkip = "_data/graphics/hud/story_skip";
    public static string ImgMapDialogueBKG = "_data/graphics/hud/map_dialogue_bkg";
    public static string ImgDialogueBKG = "_data/graphics/hud/dialogue_bkg2";
    public static string ImgDialogueNameBKG = "_data/graphics/hud/dialogue_bkg2_name";
    public static string ImgStartGameButton = "_data/graphics/hud/start_game_button";
    public static string ImgCloseWindowButton = "_data/graphics/hud/close_window_button";
    public static string ImgNukeTargetTruck = "_data/graphics/nuke_target_truck";
    public static string ImgEnemyGunStarBullet = "_data/graphics/4sidebullet_star";
    public static string ImgSideMissionProgressIcon = "_data/graphics/hud/side_mission_progress_icon";
    public static string ImgIntroMessage = "_data/graphics/hud/intro_comic";
    public static string ImgEndMessage1 = "_data/graphics/hud/end_message1";
    public static string ImgEndMessage2 = "_data/graphics/hud/end_message2";
    public static string ImgStarshipLaserBulletBig = "_data/graphics/starship_laser_bullet_big";
    public static string ImgSmokeGas = "_data/graphics/smoke_gas";
    public static string ImgSmokeGasDamaged = "_data/graphics/smoke_gas_damage";
    public static string ImgPoisonSoldier = "_data/graphics/poison_soldier";
    public static string ImgPoisonGasDamage = "_data/graphics/poison_gas_damage";
    public static string ImgPlayerHealthCircle = "_data/graphics/player_health_circle";
    public static string ImgPlayerDamageCircle = "_data/graphics/player_damage_circle";
    public static string ImgPlayerShieldCircle = "_data/graphics/player_shield_circle";
    public static string ImgSoldierSuicide = "_data/graphics/soldier1_suicide";
    public static string ImgSoldierSwimmer = "_data/graphics/soldier1_swimmer";
    public static string ImgPoisonNukeTank = "_data/graphics/nuke_tank_charge_poison";
    public static string ImgPoisonTank = "_data/graphics/tank_green";
    public static string ImgPoisonTankTurret = "_data/graphics/turret_green";
    public static string ImgZepelinPoisonMissile = "_data/graphics/zepelin_missile_poison";
    /// <summary>
    /// The JSON entries keep their .json extension while image paths do not, so extensions in this
    /// class are not uniform. ImgBadgesJSON and ImgBadges share the badges stem, so renaming that
    /// asset means changing both strings.
    /// </summary>
    public static string ImgBadgesJSON = "_data/graphics/badges.json";
    public static string ImgPlayerSpecialGlow = "_data/graphics/special_glow";
    public static string ImgBadgeDescriptionBKG = "_data/graphics/hud/badge_description_bkg";
    public static string ImgA = "_data/graphics/a";
    public static string ImgDronShadow = "_data/graphics/dron_shadow";
    public static string ImgPlayerMissileSingle = "_data/graphics/playermissile";
    /// <summary>
    /// The level 1 minigun bullet path sits here, apart from the level 2 and 3 paths near the top
    /// of the class.
    /// </summary>
    public static string ImgMinigunBullet1 = "_data/graphics/minigunbullet_lvl1";
    public static string ImgPlayerShadow = "_data/graphics/player2_shadow";
    public static string ImgSoldier1Shadow = "_data/graphics/soldier1_shadow";
    public static string ImgBasicTankShadow = "_data/graphics/tank_shadow";
    public static string ImgSubmarineShadow = "_data/graphics/submarine_shadow";
    public static string ImgNukeTruckShadow = "_data/graphics/nuke_tank_charge_shadow";
    public static string ImgZepelinShadow = "_data/graphics/zepelin_shadow";
    public static string ImgZepelinMissileShadow = "_data/graphics/zepelin_missile_shadow";
    public static string ImgTeslaTowerShadow = "_data/graphics/tesla_tower_shadow";
    public static string ImgStarshipShadow = "_data/graphics/starship_shadow";
    public static string ImgMIGShadow = "_data/graphics/airplane_mig_shadow";
    public static string ImgBasicTankDamage = "_data/graphics/tank_damage";
    public static string ImgBasicTankTurretDamage = "_data/graphics/turret_damage";
    public static string ImgAirplaneElectricDamage = "_data/graphics/airplane_electric_damage";
    public static string ImgNukeTruckDamage = "_data/graphics/nuke_tank_charge_damage";
    public static string ImgSubmarineDamage = "_data/graphics/submarine_damage";
    public static string ImgLaserSubmarineTurretDamage = "_data/graphics/submarine_laser_damage";
    public static string ImgDamageMissileSubmarineCannon = "_data/graphics/missile_submarine_cannon_damage";
    public static string ImgDamageAirplaneMIG = "_data/graphics/airplane_mig_damage";
    public static string ImgDamageAirplaneSmall = "_data/graphics/airplane_small_damage";
    public static string ImgDamageSoldier = "_data/graphics/soldier1_damage";
    public static string ImgDamageStarshipPart = "_data/graphics/starship_part_damage";
    public static string ImgDamageZepelinMissile = "_data/graphics/zepelin_missile_damage";
    public static string ImgDamageZepelin = "_data/graphics/zepelin_damage";
    public static string ImgDamageTurretTankOrange = "_data/graphics/turret_orange_damage";
    public static string ImgDamageBoss1 = "_data/graphics/boss1_damage";
    public static string ImgDamageBoss1Part = "_data/graphics/boss1_basic_bubble_damage";
    public static string ImgDamageTankOrange = "_data/graphics/tenk_orange_damage";
    public static string ImgAirplaneSmallShadow = "_data/graphics/airplane_small_shadow";
    public static string ImgAirplaneShooterShadow = "_data/graphics/airplane_electric_shadow";
    public static string ImgSoldierAllyShadow = "_data/graphics/soldier_ally_shadow";
    /// <summary>
    /// ImgProgressIcons is one path, while the sprite block splits progress icons into many arrays,
    /// one per goal type, plus a general SpriteProgressIcons array.
    /// </summary>
    public static string ImgProgressIcons = "_data/graphics/hud/progress_icons";
    public static string ImgProgressTopBar = "_data/graphics/hud/progress_bar_top";
    public static string ImgNoMoneyIcon = "_data/graphics/no_money_icon";
    public static string ImgOptionsBox = "_data/graphics/hud/Option_Box";
    public static string ImgResetDataWarning = "_data/graphics/hud/resetdatawarning";
    public static string ImgResetDataYes = "_data/graphics/hud/yesbutton";
    public static string ImgResetDataNo = "_data/graphics/hud/nobutton";
    public static string ImgBoss2 = "_data/graphics/boss2";
    public static string ImgStoryBottomCover = "_data/graphics/hud/story_bottom_cover";
    public static string ImgShopButton = "_data/graphics/hud/shopbutton";
    public static string ImgUpgradesButton = "_data/graphics/hud/upgrades_button";
    public static string ImgTitleShop = "_data/graphics/naslov";
    public static string ImgBoss1 = "_data/graphics/boss1";
    public static string ImgBoss1BasicBubble = "_data/graphics/boss1_basic_bubble";
    public static string ImgDeathOverlay = "_data/graphics/death";
    public static string ImgMedalsMapButton = "_data/graphics/hud/medals_map_button";
    public static string ImgShopMapButton = "_data/graphics/hud/shop_map_button";
    public static string ImgSponsorMapButton = "_data/graphics/hud/sponsor_map_button";
    public static string ImgTitleScreenBackground = "_data/windows/graphics/title_screen_background";
    public static string ImgOptionsMask = "_data/graphics/hud/options_mask";
    public static string ImgLevelPlayButton = "_data/graphics/hud/level_play_button";
    public static string ImgPreloaderPropeler = "_data/graphics/hud/propeler_proba_2";
    public static string ImgSaveUsMsg = "_data/graphics/hud/save_us_msg";
    public static string ImgAlly = "_data/graphics/soldier_ally";
    public static string ImgAmmo = "_data/graphics/ammo1";
    public static string ImgBackArrow = "_data/graphics/hud/back_arrow";
    public static string ImgGlobalInfoBKG = "_data/graphics/hud/global_info_background";
    public static string ImgMiniPlayButton = "_data/graphics/hud/miniplaymapbutton";
    public static string ImgRankingBarLine = "_data/graphics/hud/ranking_bar_line";
    public static string ImgRankingBarProgress = "_data/graphics/hud/ranking_bar_progress";
    public static string ImgHealthBKG = "_data/graphics/hud/Health_bkg";
    public static string ImgHealthGreenBar = "_data/graphics/hud/Health_bar";
    public static string ImgHealthReduceBar = "_data/graphics/hud/health_damage_bar";
    public static string ImgHealthIcon = "_data/graphics/hud/Health";
    public static string ImgSpecialBKG = "_data/graphics/hud/Special_bkg";
    public static string ImgSpecialYellowBar = "_data/graphics/hud/Special_bar";
    public static string ImgSpecialReduceBar = "_data/graphics/hud/special_damage_bar";
    public static string ImgSpecialIcon = "_data/graphics/hud/Special";
    public static string ImgSoldier1 = "_data/graphics/soldier1";
    public static string ImgTeslaDot = "_data/graphics/tesla_dot";
    public static string ImgNukeTankCharge = "_data/graphics/nuke_tank_charge";
    public static string ImgMapFlag = "_data/graphics/zastava3";
    public static string ImgMapFlagLocked = "_data/graphics/zastava_locked";
    public static string ImgMapStar = "_data/graphics/zvjezdice";
    public static string ImgMapFrame = "_data/graphics/hud/map_frame";
    public static string ImgPlayer = "_data/graphics/player2";
    public static string ImgPlayerGlow = "_data/graphics/player_glow";
    public static string ImgPlayerDamageOverlay = "_data/graphics/player_damage_overlay";

    public static string ImgStarShip = "_data/graphics/starship";
    public static string ImgStarShipMiddle = "_data/graphics/starship_mid";
    public static string ImgStarShipPart = "_data/graphics/starship_part";
    public static string ImgStarShipLaserBullet = "_data/graphics/starship_laser_bullet";
    public static string ImgTankLaser = "_data/graphics/tank_laser";
    public static string ImgSmokeEffect = "_data/graphics/smoke_effect";
    public static string ImgSpawnPoint = "_data/graphics/spawn_point";
    public static string ImgExplosionEffect = "_data/graphics/explosion2";
    public static string ImgAirplaneTrailEffect = "_data/graphics/airplanetraileffect";
    public static string ImgAirplaneElectricTrailEffect = "_data/graphics/airplane_electric_traileffect";
    public static string ImgAirplaneSmallTrailEffect = "_data/graphics/airplane_small_traileffect";
    public static string ImgAirplaneMIGTrailEffect = "_data/graphics/airplane_mig_traileffect";
    public static string ImgR = "_data/graphics/background test";
    public static string ImgWaterSplash = "_data/graphics/water_splash";
    public static string ImgExplosionWave = "_data/graphics/explosion_wave";
    public static string ImgLaserSparkEffect = "_data/graphics/laserspark";
    public static string ImgBasicTankWaterTrail = "_data/graphics/tank_splash";
    public static string ImgTeslaTowerLaser = "_data/graphics/tesla_tower_laser";
    public static string ImgGasExplode = "_data/graphics/poison_gas_2";
    public static string ImgZepelinMissile = "_data/graphics/zepelin_missile";
    public static string ImgDron = "_data/graphics/dron";
    /// <summary>
    /// ImgMinigunBullets and ImgMinigunBulletsJSON share the minigunbullet stem, one without and
    /// one with .json. On the sprite side the matching field is the SpriteMinigunBullets array.
    /// </summary>
    public static string ImgMinigunBullets = "_data/graphics/minigunbullet";
    public static string ImgMinigunBulletsJSON = "_data/graphics/minigunbullet.json";
    public static string ImgMinigunBulletSparkle = "_data/graphics/minigun_sparkle";
    public static string ImgPropelerSparkle = "_data/graphics/propelerhiteffect";
    public static string ImgPlayerLaser1 = "_data/graphics/laser1";
    public static string ImgPlayerLaser2 = "_data/graphics/laser2";
    public static string ImgIntroMSG = "_data/graphics/hud/intro_msg";
    public static string ImgNukeButton = "_data/graphics/nukebutton";
    public static string ImgArrowUpDown = "_data/graphics/hud/arrowupdown";
    public static string ImgInGameMenuBKG = "_data/graphics/hud/HUD";
    public static string ImgTitle = "_data/graphics/hud/title";
    public static string ImgLevelIcons = "_data/graphics/hud/levels";
    public static string ImgWaterTiles1 = "_data/graphics/water_tiles_2";
    /// <summary>
    /// ImgOblaci and ImgOblaciJSON share a stem under _data/windows/graphics, and the matching
    /// sprite field SpriteOblaci is an array. Renaming the asset means editing both strings.
    /// </summary>
    public static string ImgOblaci = "_data/windows/graphics/oblaci";
    public static string ImgOblaciJSON = "_data/windows/graphics/oblaci.json";
    public static string ImgBadges = "_data/graphics/badges";
    public static string ImgMapa = "_data/windows/graphics/hud/mapa";
    public static string ImgGateDown = "_data/windows/graphics/hud/vrata_bkg_dole";
    public static string ImgGateUp = "_data/windows/graphics/hud/vrata_bkg";
    public static string ImgBKG = "_data/windows/graphics/hud/bkg";
    public static string ImgUpgradeIcons = "_data/windows/graphics/hud/upgrade_icons";
    /// <summary>
    /// ImgPlayerRotor's file stem differs from its field name. Its sprite counterpart is the
    /// SpritePlayerRotor array, which sits beside a separate SpritePlayerRotorTemp array.
    /// </summary>
    public static string ImgPlayerRotor = "_data/windows/graphics/propeler_novi";
    public static string ImgDamageOverlay = "_data/windows/graphics/damage_overlay";
    public static string ImgPowerUps = "_data/graphics/powerups_new";
    /// <summary>
    /// Three airplane variants with distinct paths. ImgMIG further down holds the same string as
    /// ImgAirPlaneMIG, and SpriteAirPlaneMIG and SpriteMIG are likewise two separate fields.
    /// </summary>
    public static string ImgAirPlaneNormal = "_data/graphics/airplane_electric";
    public static string ImgAirPlaneHard = "_data/graphics/airplane_small";
    public static string ImgAirPlaneMIG = "_data/graphics/airplane_mig";
    public static string ImgBasicTank = "_data/graphics/tank_orange";
    public static string ImgBasicTankTurret = "_data/graphics/turret_orange";
    public static string ImgBasicTankBullet = "_data/graphics/basic_tank_bullet";
    public static string ImgLaserTank = "_data/graphics/tank_blue";
    public static string ImgLaserTankTurret = "_data/graphics/turret_blue";
    /// <summary>
    /// ImgBlastTank and ImgBlastTankTurret hold the same strings as ImgBasicTank and
    /// ImgBasicTankTurret. On the sprite side, however, SpriteBasicTank and SpriteBlastTank are
    /// separate arrays, so the two tanks can show different sprites even though their paths are
    /// equal.
    /// </summary>
    public static string ImgBlastTank = "_data/graphics/tank_orange";
    public static string ImgBlastTankTurret = "_data/graphics/turret_orange";
    public static string ImgBigTank = "_data/graphics/big_tank";
    public static string ImgBigTankTurret = "_data/graphics/big_tank_turret";
    public static string ImgBigTankBullet = "_data/graphics/basic_tank_bullet";
    public static string ImgNukeTarget = "_data/graphics/nuke_target";
    public static string ImgSoldierStarship = "_data/graphics/soldier_star";
    public static string ImgSaucer = "_data/graphics/saucer";
    public static string ImgSaucerLaser = "_data/graphics/saucer_laser";
    public static string ImgEnemyMine = "_data/graphics/mine";
    public static string ImgEnemyBullet = "_data/graphics/4sidebullet";
    public static string ImgZeppelin = "_data/graphics/zepelin";
    public static string ImgZeppelin2 = "_data/graphics/zepelin2";
    /// <summary>
    /// ImgTeslaTower and ImgDamageAlarmTower both use a file stem with a space in it. Its sprite
    /// counterpart is SpriteTeslaTower, with SpriteTeslaTowerShadow and SpriteTeslaTowerLaser
    /// nearby.
    /// </summary>
    public static string ImgTeslaTower = "_data/graphics/alarm tower";
    public static string ImgMIG = "_data/graphics/airplane_mig";
    public static string ImgMissileSubmarineTurret = "_data/graphics/missile_submarine_cannon";
    public static string ImgMissileSubmarineMissile = "_data/graphics/homing_missile";

    /// <summary>
    /// Menu and options button paths. Where the sprite counterpart is an array, as for music,
    /// sound, pause, play, credits, reset and most option buttons, the path is still one string.
    /// What each array index holds is decided where the array is filled, not here.
    /// </summary>
    public static string ImgButtonBKG = "_data/graphics/hud/buttonbkg";
    public static string ImgMenuBKG = "_data/graphics/hud/menu_background";
    public static string ImgMusicButton = "_data/graphics/hud/music_button";
    public static string ImgSoundButton = "_data/graphics/hud/sound_button";
    public static string ImgPauseButton = "_data/graphics/hud/pause_button";
    public static string ImgOptionsButton = "_data/graphics/hud/options_button";
    public static string ImgTitleScreen = "_data/graphics/hud/title_screen";
    public static string ImgValleLioButton = "_data/graphics/hud/valleliobutton";
    public static string ImgFacebookButton = "_data/graphics/hud/facebookbutton";
    public static string ImgTwitterButton = "_data/graphics/hud/twitterbutton";
    public static string ImgPlayTitleButton = "_data/graphics/hud/playtitlebutton";
    public static string ImgCreditsButton = "_data/graphics/hud/creditsbutton";
    public static string ImgResetDataButton = "_data/graphics/hud/resetdatabutton";
    public static string ImgMapScreen = "_data/graphics/hud/map_screen";
    public static string ImgOptionBackButton = "_data/graphics/hud/backoptionbutton";
    public static string ImgOptionRestartButton = "_data/graphics/hud/restartoptionbutton";
    public static string ImgOptionTitleScreenButton = "_data/graphics/hud/titlescreenoptionbutton";
    public static string ImgOptionShopScreenButton = "_data/graphics/hud/shopoptionbutton";
    public static string ImgOptionMapButton = "_data/graphics/hud/mapoptionbutton";
    public static string ImgOptionAchievementsButton = "_data/graphics/hud/achievementsoptionbutton";
    public static string ImgVolumeBKG = "_data/graphics/hud/volume_bkg";
    public static string ImgVolumeSlider = "_data/graphics/hud/Volume_slider";
    public static string ImgSelectedLevelFlag = "_data/graphics/hud/selected_level_flag";
    public static string ImgRankingBkg = "_data/graphics/hud/ranking_bkg";
    public static string ImgBadgeButton = "_data/graphics/hud/badges_button";
    public static string ImgMedalButton = "_data/graphics/hud/medals_button";
    public static string ImgTrophyButton = "_data/graphics/hud/trophies_button";
    public static string ImgAchievementBKG = "_data/graphics/hud/achievement_bkg";
    public static string ImgAchievementIcon = "_data/graphics/hud/achievement_icon";
    public static string ImgUpgradeBackground = "_data/graphics/hud/upgrade_icon_bkg";

    /// <summary>
    /// Level data paths use a levels/ root and an .oel extension, unlike the _data paths above.
    /// This class declares seven of them, for levels 2, 4, 6, 7, 9, 10 and 12.
    /// </summary>
    public static string DataLevel2 = "levels/level2.oel";
    public static string DataLevel4 = "levels/level4.oel";
    public static string DataLevel6 = "levels/level6.oel";
    public static string DataLevel7 = "levels/level7.oel";
    public static string DataLevel9 = "levels/level9.oel";
    public static string DataLevel10 = "levels/level10.oel";
    public static string DataLevel12 = "levels/level12.oel";

    /// <summary>
    /// SpriteChopperPacks is a separate array from the twenty SpritePlayerChopper arrays and from
    /// SpritePlayerChoppers, and setChopperPreviews does not read it.
    /// </summary>
    public Sprite[] SpriteChopperPacks;
    public Sprite SpriteBossFrame;
    public Sprite SpriteBossPortraitFrame;
    public Sprite SpriteBossPortraitFrameInnerBackground;
    public Sprite[] SpriteBossPortrait;
    /// <summary>
    /// Static accessor that reads FlxG.state.data on every call and caches nothing, so once that
    /// reference changes, the next read returns the new component. It does not check for null.
    /// Nothing here enforces a single Data component: several may exist, and this returns whichever
    /// one that reference holds. setChopperPreviews goes through this property, so it works on that
    /// component rather than the one the method was called on, unless the two coincide.
    /// </summary>
    public static Data instance
    {
        get
        {
            return FlxG.state.data;
        }
    }
    public Sprite SpriteLogo;
    public Sprite SpriteTransitionPropellerBlack;
    public Sprite SpriteSelectedTab;
    public Sprite SpriteTextSelect;
    public Sprite SpriteMapButtonPlayIcon;
    /// <summary>
    /// Array fields such as this one hold sprites in the order set in the Inspector, and Unity
    /// stores their length with the component. Any code that indexes them depends on that order and
    /// length, and nothing in this class checks either.
    /// </summary>
    public Sprite[] SpriteOverdriveParticle;
    public Sprite SpriteHelicopterSelectArrowLeft;
    public Sprite SpriteHelicopterSelectArrowRight;
    public Sprite SpriteInventoryArrowLeft;
    public Sprite SpriteInventoryArrowRight;
    public Sprite SpriteSmoke;
    public Sprite[] SpriteAwardBoxExplosionEffect;
    public Sprite[] SpriteKeySpawnedEffect;
    public Sprite[] SpriteShineEffect;

    public Sprite SpriteTitleScreenBackground;
    public Sprite SpriteTitleScreenMenuBackground;
    public Sprite SpriteTitleScreenLogo;
    public Sprite SpriteTitleScreenHelicopter;
    public Sprite SpriteTitleScreenPressStartBackground;
    public Sprite SpriteTitleScreenPlayButton;
    public Sprite SpriteTitleScreenCreditsButton;
    public Sprite SpriteTitleScreenQuitButton;
    public Sprite SpriteBackgroundTitle;
    public Sprite SpriteBackgroundCredits;
    public Sprite SpriteBackgroundPause;
    /// <summary>
    /// SpritePlayer is a single array kept apart from the twenty numbered chopper arrays below.
    /// setChopperPreviews does not include it in SpritePlayerChoppers.
    /// </summary>
    public Sprite[] SpritePlayer;
    /// <summary>
    /// The list of the twenty chopper arrays in numeric order, built by setChopperPreviews. Unity
    /// does not serialize a list whose elements are arrays, so the Inspector cannot fill it. With
    /// no initializer, it is null until that method or other code assigns it, and reading an
    /// element before then throws a NullReferenceException.
    /// </summary>
    public List<Sprite[]> SpritePlayerChoppers;
    /// <summary>
    /// Despite its name, setChopperPreviews never touches this list. Unlike SpritePlayerChoppers it
    /// is a list of single sprites, which Unity can serialize, so it can be filled in the
    /// Inspector.
    /// </summary>
    public List<Sprite> SpritePlayerChoppersPreviews;

    /// <summary>
    /// Twenty numbered chopper arrays, each set in the Inspector. setChopperPreviews lists them by
    /// name, so a twenty-first field here would not appear in SpritePlayerChoppers until a matching
    /// Add line is written in that method. Removing one of these fields breaks compilation of that
    /// method.
    /// </summary>
    public Sprite[] SpritePlayerChopper1;
    public Sprite[] SpritePlayerChopper2;
    public Sprite[] SpritePlayerChopper3;
    public Sprite[] SpritePlayerChopper4;
    public Sprite[] SpritePlayerChopper5;
    public Sprite[] SpritePlayerChopper6;
    public Sprite[] SpritePlayerChopper7;
    public Sprite[] SpritePlayerChopper8;
    public Sprite[] SpritePlayerChopper9;
    public Sprite[] SpritePlayerChopper10;
    public Sprite[] SpritePlayerChopper11;
    public Sprite[] SpritePlayerChopper12;
    public Sprite[] SpritePlayerChopper13;
    public Sprite[] SpritePlayerChopper14;
    public Sprite[] SpritePlayerChopper15;
    public Sprite[] SpritePlayerChopper16;
    public Sprite[] SpritePlayerChopper17;
    public Sprite[] SpritePlayerChopper18;
    public Sprite[] SpritePlayerChopper19;
    public Sprite[] SpritePlayerChopper20;

    public Sprite SpriteFilledScrollBar;
    public Sprite SpriteFillingScrollBar;
    public Sprite[] SpriteMissionLockExplosion;

    public Sprite SpriteAwardTab;
    public Sprite SpriteNewMapFrame;

    /// <summary>
    /// Survival backgrounds. World 1 has five ground sprites and no water variants, while worlds 2,
    /// 3 and 4 each have ten backgrounds, each paired with a Water sprite of the same number. They
    /// are individual fields, not arrays, so code that chooses one by world and number has to name
    /// each field, and adding a background means adding a field and wiring it up by name.
    /// </summary>
    public Sprite survivalWorld1Background1;
    public Sprite survivalWorld1Background2;
    public Sprite survivalWorld1Background3;
    public Sprite survivalWorld1Background4;
    public Sprite survivalWorld1Background5;
    /// <summary>
    /// From world 2 on, each background number is followed by its Water counterpart. The two are
    /// linked only by name, so both must be assigned in the Inspector, and an unassigned water
    /// field stays null even when its ground sprite is set.
    /// </summary>
    public Sprite survivalWorld2Background1;
    public Sprite survivalWorld2Background1Water;
    public Sprite survivalWorld2Background2;
    public Sprite survivalWorld2Background2Water;
    public Sprite survivalWorld2Background3;
    public Sprite survivalWorld2Background3Water;
    public Sprite survivalWorld2Background4;
    public Sprite survivalWorld2Background4Water;
    public Sprite survivalWorld2Background5;
    public Sprite survivalWorld2Background5Water;
    public Sprite survivalWorld2Background6;
    public Sprite survivalWorld2Background6Water;
    public Sprite survivalWorld2Background7;
    public Sprite survivalWorld2Background7Water;
    public Sprite survivalWorld2Background8;
    public Sprite survivalWorld2Background8Water;
    public Sprite survivalWorld2Background9;
    public Sprite survivalWorld2Background9Water;
    public Sprite survivalWorld2Background10;
    public Sprite survivalWorld2Background10Water;
    public Sprite survivalWorld3Background1;
    public Sprite survivalWorld3Background1Water;
    public Sprite survivalWorld3Background2;
    public Sprite survivalWorld3Background2Water;
    public Sprite survivalWorld3Background3;
    public Sprite survivalWorld3Background3Water;
    public Sprite survivalWorld3Background4;
    public Sprite survivalWorld3Background4Water;
    public Sprite survivalWorld3Background5;
    public Sprite survivalWorld3Background5Water;
    public Sprite survivalWorld3Background6;
    public Sprite survivalWorld3Background6Water;
    public Sprite survivalWorld3Background7;
    public Sprite survivalWorld3Background7Water;
    public Sprite survivalWorld3Background8;
    public Sprite survivalWorld3Background8Water;
    public Sprite survivalWorld3Background9;
    public Sprite survivalWorld3Background9Water;
    public Sprite survivalWorld3Background10;
    public Sprite survivalWorld3Background10Water;
    public Sprite survivalWorld4Background1;
    public Sprite survivalWorld4Background1Water;
    public Sprite survivalWorld4Background2;
    public Sprite survivalWorld4Background2Water;
    public Sprite survivalWorld4Background3;
    public Sprite survivalWorld4Background3Water;
    public Sprite survivalWorld4Background4;
    public Sprite survivalWorld4Background4Water;
    public Sprite survivalWorld4Background5;
    public Sprite survivalWorld4Background5Water;
    public Sprite survivalWorld4Background6;
    public Sprite survivalWorld4Background6Water;
    public Sprite survivalWorld4Background7;
    public Sprite survivalWorld4Background7Water;
    public Sprite survivalWorld4Background8;
    public Sprite survivalWorld4Background8Water;
    public Sprite survivalWorld4Background9;
    public Sprite survivalWorld4Background9Water;
    public Sprite survivalWorld4Background10;
    public Sprite survivalWorld4Background10Water;

    public Sprite[] SpriteLifeIconExplosionEffect;
    public Sprite SpriteMapSliderBKG;
    public Sprite SpriteMapSliderHandle;
    public Sprite SpriteDialogIcon;
    public Sprite SpriteHighscoreBKG;
    public Sprite SpriteIconCardBossHunter;
    public Sprite SpriteIconCardBoss;
    public Sprite SpriteScrollbar;
    public Sprite SpriteScrollbarHelicopterHandle;
    public Sprite SpriteMapProgressionBarBackground;
    public Sprite SpriteTipIcon;
    public Sprite[] SpritePlayerExplosionEffect;
    public Sprite SpriteProgressTopBar;
    public Sprite SpriteEnemySoldierAlien;
    public Sprite SpriteEnemySoldierAlienShadow;
    public Sprite SpriteEnemySoldierAlienDamaged;
    public Sprite SpriteGasBlackHitEffect;
    public Sprite SpriteGasPoisonHitEffect;
    public Sprite SpriteGasFireHitEffect;
    public Sprite SpriteMapUIKeyIcon;
    public Sprite SpriteMapUITrophyIcon;
    public Sprite SpriteMapUIStarIcon;
    public Sprite SpriteMapUICrownIcon;
    public Sprite SpriteNewLock;
    public Sprite SpriteNewLockPiece1;
    public Sprite SpriteNewLockPiece2;
    public Sprite SpriteNewLockPiece3;
    public Sprite SpriteNewLockPiece4;
    public Sprite[] SpriteUILifeIcons;
    public Sprite SpriteNewButtonsMap;
    public Sprite SpriteNewButtonsRetry;
    public Sprite SpriteNewButtonsExit;
    public Sprite SpriteNewButtonsPlay;
    public Sprite SpriteAwardsProgressionBackground;
    public Sprite SpriteAwardsProgressionBarBackground;
    public Sprite SpriteAwardsProgressionBarFillBar;
    public Sprite SpriteWorldsBackground;
    public Sprite SpriteWorldsBackgroundPart1;
    public Sprite SpriteWorldsBackgroundPart2;
    public Sprite SpriteWorldsBackgroundPart3;
    public Sprite SpriteWorldsBackgroundPart4;
    public Sprite SpriteWorldsBackgroundLines;
    /// <summary>
    /// SpriteCursor is an array, and SpriteCursorHand and SpriteCursorHandDrag further down are
    /// single sprites. The only cursor path, ImgCursor, is one string.
    /// </summary>
    public Sprite[] SpriteCursor;
    public Sprite SpriteCompletedIcon;
    public Sprite SpriteDamageOverlay;
    public Sprite SpritePlayerDamageOverlay;
    public Sprite SpriteNarrativeBKG;
    public Sprite SpriteNarrativeDarkOverlay;
    public Sprite SpriteNarrativeCharPilot;
    public Sprite SpriteNarrativeCharAssistant;
    public Sprite SpriteNarrativeCharCEOWilliams;
    public Sprite SpriteNarrativeCharGeneralWayne;
    public Sprite SpriteNarrativeCharHammerhead;
    public Sprite SpriteNarrativeCharHelga;
    public Sprite SpriteNarrativeCharJack;
    public Sprite SpriteNarrativeCharOlaf;
    public Sprite SpriteNarrativeCharXartax;
    public Sprite SpriteNarrativeCharZhang;
    public Sprite SpriteTrophyMarkSuccess;
    public Sprite SpriteTrophyMarkFailed;
    public Sprite SpriteGoalTextBKG_1;
    public Sprite SpriteGoalTextBKG_2;
    public Sprite SpriteGoalTextBKG_3;
    /// <summary>
    /// Six slot arrays declared together. Nothing here checks that they have matching lengths, so
    /// an index valid for one is not guaranteed to be valid for another.
    /// </summary>
    public Sprite[] SpriteLSSlotCheck;
    public Sprite[] SpriteLSSlotStar;
    public Sprite[] SpriteLSSlotKey;
    public Sprite[] SpriteLSSlotTrophy;
    public Sprite[] SpriteLSSlotCrown;
    public Sprite[] SpriteLSSlotCrownTab;

    /// <summary>
    /// End-screen button sprites. Six are arrays, while SpriteEndMoreGamesButton,
    /// SpriteLevelProgressBar and SpriteLevelProgressBKG are single sprites. Each matches by name
    /// one of the HUD path strings at the top of the string block.
    /// </summary>
    public Sprite[] SpriteSubmitHighscoreButton;
    public Sprite[] SpriteEndNextButton;
    public Sprite[] SpriteRetryButton;
    public Sprite[] SpriteEndRetryButton;
    public Sprite[] SpriteSmallMapButton;
    public Sprite[] SpriteSmallShopButton;
    public Sprite SpriteEndMoreGamesButton;
    public Sprite SpriteLevelProgressBar;
    public Sprite SpriteLevelProgressBKG;

    public Sprite[] SpriteTrophySlotFrame;
    public Sprite TrophySlotArrow;
    public Sprite SpriteButtonLeft;
    public Sprite SpriteButtonRight;
    public Sprite SpriteButtonRightLocked;
    public Sprite SpriteButtonMiddle;
    /// <summary>
    /// Final boss 2 part sprites come in normal/damage pairs. They are distinct fields from the
    /// SpriteEnemyBoss2Part set below, so assigning one set does not fill the other, and this set
    /// has no Star counter pair.
    /// </summary>
    public Sprite SpriteEnemyFinalBoss2PartNormal;
    public Sprite SpriteEnemyFinalBoss2PartNormalDamage;
    public Sprite SpriteEnemyFinalBoss2PartHeart;
    public Sprite SpriteEnemyFinalBoss2PartHeartDamage;
    public Sprite SpriteEnemyFinalBoss2PartShield;
    public Sprite SpriteEnemyFinalBoss2PartShieldDamage;
    public Sprite SpriteEnemyFinalBoss2PartCounterBullet;
    public Sprite SpriteEnemyFinalBoss2PartCounterBulletDamage;
    public Sprite SpriteEnemyFinalBoss2PartCounterPoison;
    public Sprite SpriteEnemyFinalBoss2PartCounterPoisonDamage;

    /// <summary>
    /// Boss 2 part sprites. Here the damaged versions use the Damage suffix, except
    /// SpriteEnemyBoss2PartGunDamaged, which uses Damaged. SpriteEnemyBoss2HeartRegenerativeDamaged
    /// further down also uses Damaged, so a name search should cover both spellings.
    /// </summary>
    public Sprite SpriteEnemyBoss2PartNormal;
    public Sprite SpriteEnemyBoss2PartHeart;
    public Sprite SpriteEnemyBoss2PartShield;
    public Sprite SpriteEnemyBoss2PartGun;
    public Sprite SpriteEnemyBoss2PartGunDamaged;
    public Sprite SpriteEnemyBoss2PartNormalDamage;
    public Sprite SpriteEnemyBoss2PartHeartDamage;
    public Sprite SpriteEnemyBoss2PartShieldDamage;
    /// <summary>
    /// The six counter sprites match by suffix the six ImgEnemyBoss2PartCounter path strings:
    /// bullet, star and poison, each with a damage twin. Adding a counter type means adding a path
    /// and a sprite field in both groups.
    /// </summary>
    public Sprite SpriteEnemyBoss2PartCounterBullet;
    public Sprite SpriteEnemyBoss2PartCounterBulletDamage;
    public Sprite SpriteEnemyBoss2PartCounterStar;
    public Sprite SpriteEnemyBoss2PartCounterStarDamage;
    public Sprite SpriteEnemyBoss2PartCounterPoison;
    public Sprite SpriteEnemyBoss2PartCounterPoisonDamage;

    public Sprite SpriteMapUIUpgradesButton;
    public Sprite SpriteMapUIOptionsButton;
    public Sprite[] SpriteTrophyUITutorial;
    public Sprite SpriteTrophyUITutorialGlow;
    public Sprite SpriteLSCardWorld;
    public Sprite SpriteLSCardWorldIcons;
    public Sprite SpriteLSCardAwardClaimPrize;
    public Sprite SpriteLSCardAwardCircleStripes;
    public Sprite[] SpriteLSCardMissionFront;
    public Sprite SpriteLSCardMissionBack;
    public Sprite[] SpriteLSCardAwardFront;
    public Sprite SpriteLSCardAwardBack;
    public Sprite SpriteLSCardAwardIcon;
    public Sprite SpriteLSCardOverlapped;
    /// <summary>
    /// SpriteNukeExplosion is an array, while ImgNukeExplosion is a single path under the windows
    /// folder.
    /// </summary>
    public Sprite[] SpriteNukeExplosion;

    /// <summary>
    /// Most bullet sprites from here on are stored in normal/Deflected pairs. The class keeps each
    /// pair as two independent fields, so leaving a Deflected one unassigned leaves it null even
    /// when its normal twin is set.
    /// </summary>
    public Sprite SpriteArmoredSubmarineShield;
    public Sprite SpriteEnemySoldierSwimmer;
    public Sprite SpriteEnemySoldierSwimmerShadow;
    public Sprite SpriteLaserSubBossBullet;
    public Sprite SpriteLaserSubBossBulletDeflected;
    public Sprite SpriteLaserSubBullet;
    public Sprite SpriteLaserSubBulletDeflected;
    public Sprite SpriteBulletSoldiersBasicDeflected;
    public Sprite SpriteBulletSoldiersBasic;
    public Sprite SpriteTankBullet;
    public Sprite SpriteTankBulletDeflected;
    public Sprite SpriteBulletBossTank;
    public Sprite SpriteBulletBossTankDeflected;
    public Sprite SpriteEnemyTankCircleshotBullet;
    public Sprite SpriteEnemyTankCircleshotBulletDeflected;

    public Sprite SpriteSliderBKG;
    public Sprite SpriteSliderHandle;
    public Sprite SpriteBackgroundSettings;
    public Sprite SpriteHorizontalSliderBKG;
    public Sprite SpriteHorizontalSliderHandle;
    public Sprite SpriteHorizontalSliderBar;
    public Sprite SpriteFireTower;
    public Sprite SpriteFireTowerDamaged;
    public Sprite SpriteFireTowerShadow;

    public Sprite SpriteMapButtonTrophyBKG;
    public Sprite SpriteMapButtonOverlapFrame;
    public Sprite SpriteMapButtonBrownFrame;
    public Sprite SpriteMapButtonBlackFrame;
    public Sprite SpriteNewTrophy;
    public Sprite SpriteNewStar;
    public Sprite SpriteNewCrown;
    public Sprite[] SpritePlayerMuzzleFlash;
    public Sprite SpritePlayerMissileSingle;
    public Sprite SpritePlayerMissileTrail;
    public Sprite SpritePlayerSuperMissileTrail;
    /// <summary>
    /// SpriteBoss1BasicBubble is an array, while ImgBoss1BasicBubble is one path. The shield and
    /// explode part sprites beside it are single sprites.
    /// </summary>
    public Sprite[] SpriteBoss1BasicBubble;
    public Sprite SpriteEnemyBoss1PartShield;
    public Sprite SpriteEnemyBoss1PartExplode;

    public Sprite SpriteAirplaneSmallShadow;

    public Sprite SpriteEnemyBoss2HeartRegenerative;
    public Sprite SpriteEnemyBoss2HeartRegenerativeShadow;
    public Sprite SpriteEnemyBoss2HeartRegenerativeDamaged;

    public Sprite SpriteEnemySideTurret;
    public Sprite SpriteEnemySideTurretDamaged;
    public Sprite[] SpriteAirPlaneNormal;
    /// <summary>
    /// These five Boss 2 sprites match by name the five ImgBoss2Damaged to ImgBoss2PartPoison path
    /// strings. ImgBoss2PartPoison's path stem contains exploding_poison, so the file name and the
    /// field name differ.
    /// </summary>
    public Sprite SpriteBoss2Damaged;
    public Sprite SpriteBoss2PartNormal;
    public Sprite SpriteBoss2PartExploding;
    public Sprite SpriteBoss2PartExplodingStar;
    public Sprite SpriteBoss2PartPoison;
    /// <summary>
    /// Progress icons are split into one array per goal type plus a general SpriteProgressIcons
    /// array. Nothing here builds the general array from the others, so each is filled separately
    /// in the Inspector.
    /// </summary>
    public Sprite[] SpriteProgressIconsBasics;
    public Sprite[] SpriteProgressIconsBoss1;
    public Sprite[] SpriteProgressIconsBoss2;
    public Sprite[] SpriteProgressIconsBoss3;
    public Sprite[] SpriteProgressIconsCollectShards;
    public Sprite[] SpriteProgressIconsCrateCollect;
    public Sprite[] SpriteProgressIconsDeflectBullets;
    public Sprite[] SpriteProgressIconsDisperseSmoke;
    public Sprite[] SpriteProgressIconsFinishedFlag;
    public Sprite[] SpriteProgressIconsKill;
    public Sprite[] SpriteProgressIconsKillWithPropellers;
    public Sprite[] SpriteProgressIconsScore;
    public Sprite[] SpriteProgressIconsSurvive;
    public Sprite[] SpriteProgressIcons;
    public Sprite[] SpriteShotgunBullet;

    /// <summary>
    /// Player laser sprites for three levels, each held in an array.
    /// </summary>
    public Sprite[] SpritePlayerLaserLvl1;
    public Sprite[] SpritePlayerLaserLvl2;
    public Sprite[] SpritePlayerLaserLvl3;

    /// <summary>
    /// The spread set is declared Lvl1, Lvl3, Lvl2. The Inspector lists serialized fields in
    /// declaration order, so Lvl3 appears above Lvl2 there. Code refers to the fields by name, so
    /// the order has no other effect.
    /// </summary>
    public Sprite[] SpritePlayerLaserSpreadLvl1;
    public Sprite[] SpritePlayerLaserSpreadLvl3;
    public Sprite[] SpritePlayerLaserSpreadLvl2;

    public Sprite[] SpriteMinigunBullets;
    public Sprite[] SpritePowerUpsBackgrounds;

    public Sprite SpriteButtonInventoryTutorial;
    public Sprite SpriteButtonInventoryClose;
    public Sprite SpriteButtonInventoryNext;
    public Sprite SpriteButtonReplayGetFirstTrophy;
    public Sprite SpriteButtonReplayGetSecondTrophy;
    public Sprite SpriteButtonReplayGetThirdTrophy;
    public Sprite SpriteButtonReplayTutorialVictory;
    public Sprite SpriteButtonReplayTutorialFailed;
    public Sprite SpriteButtonReplayHighscore;
    public Sprite SpriteButtonMap;
    public Sprite SpriteButtonMapNext;

    public Sprite SpriteSoldier1Shadow;
    public Sprite SpriteEffectBloodSplat;
    public Sprite SpriteEffectSoldierMeat;
    public Sprite[] SpriteHUDComboShards;

    public Sprite SpriteEnemyTargetTutorial2Boss;
    public Sprite SpriteEnemyTargetTutorial2BossDamaged;
    public Sprite SpriteEnemyTargetTutorial2BossShadow;
    public Sprite[] SpriteEnemyTargetTutorial2BossPropellers;

    /// <summary>
    /// Each laser submarine boss variant keeps a body, Damaged, Shadow, turret, damaged turret and
    /// bullet sprite, and the Armored variant repeats the set. The turret sprites are arrays, while
    /// each damaged turret is a single sprite.
    /// </summary>
    public Sprite SpriteEnemyLaserSubmarineBoss2;
    public Sprite SpriteEnemyLaserSubmarineBoss2Damaged;
    public Sprite SpriteEnemyLaserSubmarineBoss2Shadow;
    public Sprite[] SpriteEnemyLaserSubmarineBoss2Turret;
    public Sprite SpriteEnemyLaserSubmarineBoss2TurretDamaged;
    public Sprite SpriteEnemyLaserSubmarineBoss2Bullet;
    public Sprite SpriteEnemyLaserSubmarineBoss2Armored;
    public Sprite SpriteEnemyLaserSubmarineBoss2ArmoredDamaged;
    public Sprite SpriteEnemyLaserSubmarineBoss2ArmoredShadow;
    public Sprite[] SpriteEnemyLaserSubmarineBoss2ArmoredTurret;
    public Sprite SpriteEnemyLaserSubmarineBoss2ArmoredTurretDamaged;
    public Sprite SpriteEnemyLaserSubmarineBoss2ArmoredBullet;
    public Sprite SpriteEnemyLaserSubmarineBoss2Shield;
    public Sprite SpriteEnemyLaserSubmarineBoss2WeakSpot;
    public Sprite SpriteEnemyLaserSubmarineBoss2BulletDeflected;
    public Sprite SpriteEnemyLaserSubmarineBoss2ArmoredBulletDeflected;

    /// <summary>
    /// Each trophy UI kind has a sprite array plus one Glow sprite. Tutorial, 1, 2, 3, Star and
    /// Crown all follow this pattern.
    /// </summary>
    public Sprite[] SpriteTrophyUI1;
    public Sprite SpriteTrophyUI1Glow;
    public Sprite[] SpriteTrophyUI2;
    public Sprite SpriteTrophyUI2Glow;
    public Sprite[] SpriteTrophyUI3;
    public Sprite SpriteTrophyUI3Glow;
    public Sprite[] SpriteTrophyUIStar;
    public Sprite SpriteTrophyUIStarGlow;
    public Sprite[] SpriteTrophyUICrown;
    public Sprite SpriteTrophyUICrownGlow;
    public Sprite SpriteLaserSubmarine;
    public Sprite SpriteLaserSubmarineCannon;
    public Sprite[] SpriteLaserSubmarineCannonCharged;
    public Sprite SpriteLaserSubmarineLaser;

    public Sprite SpriteMapButtonLockArrow;
    public Sprite SpriteMapButtonLockArrow2;
    public Sprite[] SpriteTrophiesFlying;
    /// <summary>
    /// Tank boss 1 keeps its body as an array and its Shadow, Damaged, turret and bullet as single
    /// sprites. The Armored variant adds Shield and WeakSpot sprites.
    /// </summary>
    public Sprite[] SpriteEnemyTankBoss1;
    public Sprite SpriteEnemyTankBoss1Shadow;
    public Sprite SpriteEnemyTankBoss1Damaged;
    public Sprite SpriteEnemyTankBoss1Turret;
    public Sprite SpriteEnemyTankBoss1TurretDamaged;
    public Sprite[] SpriteEnemyTankBoss1Armored;
    public Sprite SpriteEnemyTankBoss1ArmoredShadow;
    public Sprite SpriteEnemyTankBoss1ArmoredDamaged;
    public Sprite SpriteEnemyTankBoss1ArmoredTurret;
    public Sprite SpriteEnemyTankBoss1ArmoredTurretDamaged;
    public Sprite SpriteEnemyTankBoss1ArmoredShield;
    public Sprite SpriteEnemyTankBoss1ArmoredWeakSpot;
    public Sprite SpriteEnemyTankBoss1Bullet;
    public Sprite SpriteEnemyTankBoss1BulletDeflected;
    public Sprite SpriteUISpecial;
    public Sprite SpriteSpecialBKG;

    public Sprite SpriteMapUIBlackStarRankBKG;
    public Sprite SpriteMapUILeaderboardsButton;
    public Sprite[] SpriteLeaderboardsButtonsBKG;
    public Sprite SpriteNotificationIcon;
    public Sprite SpriteUpgradeAwardBackground;
    public Sprite SpriteUpgradesAwardUnlockingShakingAnimation;
    public Sprite SpriteUpgradesAwardOpened;
    public Sprite SpriteCursorHand;
    public Sprite SpriteCursorHandDrag;

    /// <summary>
    /// SpritePowerUps and SpritePowerUpsNew are separate arrays. The single ImgPowerUps path uses
    /// the powerups_new stem, but nothing here ties it to either array.
    /// </summary>
    public Sprite SpriteMapBackground;
    public Sprite[] SpritePowerUps;
    public Sprite[] SpritePowerUpsNew;
    public Sprite[] SpriteHighscoreStar;
    public Sprite SpriteHighscoreStarTargetOutline;
    public Sprite SpriteGoalTextBKGCompleted;
    public Sprite SpriteGoalTextBKGCurrent;
    public Sprite SpriteGoalTextBKGNext;
    public Sprite SpriteMinigunBullet1;
    public Sprite SpriteMinigunBullet2;
    public Sprite SpriteMinigunBullet3;

    /// <summary>
    /// Zeppelin boss 3 has a plain and an Armored body, each with Damaged and Shadow sprites. The
    /// missile, shield and weak spot sprites use the ZepelinBoss prefix without the 3.
    /// </summary>
    public Sprite SpriteEnemyZepelinBoss3;
    public Sprite SpriteEnemyZepelinBoss3Damaged;
    public Sprite SpriteEnemyZepelinBoss3Shadow;
    public Sprite SpriteEnemyZepelinBoss3Armored;
    public Sprite SpriteEnemyZepelinBoss3ArmoredDamaged;
    public Sprite SpriteEnemyZepelinBoss3ArmoredShadow;
    public Sprite SpriteEnemyZepelinBossMissile;
    public Sprite SpriteEnemyZepelinBossMissileShadow;
    public Sprite SpriteEnemyZepelinBossMissileDamaged;
    public Sprite SpriteEnemyZepelinBossShield;
    public Sprite SpriteEnemyZepelinBossWeakSpot;
    public Sprite SpriteEnemyZepelinBossWeakSpotDamaged;

    /// <summary>
    /// Rotor sprites are kept in two arrays. Only ImgPlayerRotor exists as a path, and it is one
    /// string.
    /// </summary>
    public Sprite[] SpritePlayerRotor;
    public Sprite[] SpritePlayerRotorTemp;

    /// <summary>
    /// Goal trophy backgrounds for three states. The goal text backgrounds for the same three
    /// states are declared earlier as SpriteGoalTextBKGCompleted, Current and Next, and numbered
    /// ones as SpriteGoalTextBKG_1 to _3.
    /// </summary>
    public Sprite SpriteGoalTrophyBKGCurrent;
    public Sprite SpriteGoalTrophyBKGNext;
    public Sprite SpriteGoalTrophyBKGCompleted;

    public Sprite[] SpriteAmmoShards;
    public Sprite SpriteFramePowerUp;
    public Sprite SpriteFrameGoalText;
    public Sprite SpriteFrameTrophies;
    public Sprite SpriteFrameProgression;

    public Sprite SpriteUIControls;
    public Sprite SpriteUIOptionsButton;
    public Sprite SpriteUIInterlace;

    /// <summary>
    /// Level background sprites match the path strings by number, but not in declaration order.
    /// New3 and New2 are declared here, New4 and New1 further down, and SpriteLevelWaterBackground4
    /// apart from the other water sprites.
    /// </summary>
    public Sprite SpriteLevelBackgroundNew3;
    public Sprite SpriteLevelBackgroundNew2;

    public Sprite SpriteLevelBackgroundNew5;
    public Sprite SpriteLevelBackgroundNew6;

    /// <summary>
    /// Fifteen numbered background sprite fields, each assigned independently. The path strings for
    /// levels 3 and 10 repeat level 2's path, yet these sprite fields can still be given different
    /// sprites.
    /// </summary>
    public Sprite SpriteLevelBackground1;
    public Sprite SpriteLevelBackground2;
    public Sprite SpriteLevelBackground3;
    public Sprite SpriteLevelBackground4;
    public Sprite SpriteLevelBackground5;
    public Sprite SpriteLevelBackground6;
    public Sprite SpriteLevelBackground7;
    public Sprite SpriteLevelBackground8;
    public Sprite SpriteLevelBackground9;
    public Sprite SpriteLevelBackground10;
    public Sprite SpriteLevelBackground11;
    public Sprite SpriteLevelBackground12;
    public Sprite SpriteLevelBackground13;
    public Sprite SpriteLevelBackground14;
    public Sprite SpriteLevelBackground15;
    /// <summary>
    /// Water background sprites for 2, 3, 6, 7, 8, 9, 10, 12 and 15. The one for level 4 is
    /// declared later, next to SpriteLevelShootingTutorial.
    /// </summary>
    public Sprite SpriteLevelWaterBackground2;
    public Sprite SpriteLevelWaterBackground3;
    public Sprite SpriteLevelWaterBackground6;
    public Sprite SpriteLevelWaterBackground7;
    public Sprite SpriteLevelWaterBackground8;
    public Sprite SpriteLevelWaterBackground9;
    public Sprite SpriteLevelWaterBackground10;
    public Sprite SpriteLevelWaterBackground12;
    public Sprite SpriteLevelWaterBackground15;

    public Sprite SpriteHighlightTargetArrow;
    public Sprite SpritePropelerTrailEffect;
    public Sprite SpriteTransitionPropeler;
    public Sprite SpriteMapBKGCorner;
    public Sprite SpriteUpgradesInventoryBKG;
    public Sprite[] SpriteUpgradesInventoryTab;
    public Sprite SpriteInventoryUpgradeSmallLocked;
    public Sprite[] SpriteInventoryUpgradeSlot;

    // spawning zone
    public Sprite SpriteSpawningZoneVertical;
    public Sprite SpriteSpawningZoneHorizontalTop;
    public Sprite SpriteSpawningZoneHorizontalBottom;

    /// <summary>
    /// Nuke target and area marker sprites come in Bullets and Gas variants. The gas target adds
    /// Poison and Shield variants, each as its own field.
    /// </summary>
    public Sprite SpriteEnemyNukeTargetBullets;
    public Sprite SpriteEnemyNukeTargetGas;
    public Sprite SpriteEnemyNukeAreaMarkerBullets;
    public Sprite SpriteEnemyNukeAreaMarkerGas;
    public Sprite SpriteDotFF0000;
    public Sprite SpriteEnemyNukeTargetGasPoison;
    public Sprite SpriteEnemyNukeTargetGasShield;
    public Sprite SpriteEnemyNukeBulletTruckBullet;
    public Sprite SpriteEnemyNukeBulletTruckBulletDeflected;
    public Sprite SpriteEnemyTankSpreadshotBullet;
    public Sprite SpriteEnemyTankSpreadshotBulletDeflected;
    public Sprite SpriteSideBullet1;
    public Sprite SpriteSideBullet1Deflected;
    public Sprite SpriteSoldierArmored;
    public Sprite SpriteSoldierArmoredBullet;
    public Sprite SpriteSoldierArmoredBulletDeflected;
    public Sprite SpriteSoldierSwimmerBullet;
    public Sprite SpriteSoldierSwimmerBulletDeflected;
    public Sprite SpriteSoldierSwimmerArmoredBullet;
    public Sprite SpriteSoldierSwimmerArmoredBulletDeflected;
    public Sprite SpriteEnemyLaserSubmarineArmoredBulletDeflected;
    public Sprite SpriteEnemyBulletChinookBullet2Deflected;
    public Sprite SpriteEnemySmallLaserSubmarineBulletDeflected;
    /// <summary>
    /// The chinook enemy keeps body, Damaged and Shadow sprites, two bullet sprites and a missile
    /// with its own Damaged and Shadow sprites. Only bullet 2 has a Deflected twin, declared a few
    /// lines above.
    /// </summary>
    public Sprite SpriteEnemyChinook;
    public Sprite SpriteEnemyChinookDamaged;
    public Sprite SpriteEnemyChinookShadow;
    public Sprite SpriteEnemyBulletChinookBullet1;
    public Sprite SpriteEnemyBulletChinookBullet2;
    public Sprite SpriteEnemyChinookMissile;
    public Sprite SpriteEnemyChinookMissileDamaged;
    public Sprite SpriteEnemyChinookMissileShadow;
    public Sprite SpriteEnemyLaserSubmarineArmored;
    public Sprite SpriteEnemyLaserSubmarineArmoredDamaged;
    public Sprite SpriteEnemyLaserSubmarineArmoredShadow;
    public Sprite[] SpriteEnemyLaserSubmarineArmoredTurret;
    public Sprite SpriteEnemyLaserSubmarineArmoredTurretDamaged;
    public Sprite SpriteEnemyLaserSubmarineArmoredBullet;
    public Sprite SpriteEnemySmallLaserSubmarine;
    public Sprite SpriteEnemySmallLaserSubmarineDamaged;
    public Sprite SpriteEnemySmallLaserSubmarineShadow;
    public Sprite[] SpriteEnemySmallLaserSubmarineTurret;
    public Sprite SpriteEnemySmallLaserSubmarineTurretDamaged;
    public Sprite SpriteEnemySmallLaserSubmarineBullet;
    public Sprite[] SpriteEnemyNukeBulletTruck;
    public Sprite SpriteEnemyNukeBulletTruckShadow;
    public Sprite SpriteEnemyNukeBulletTruckDamaged;
    public Sprite SpriteEnemySoldierBasicDoesntShoot;
    public Sprite SpriteEnemySoldierBasicShoots;
    public Sprite SpriteEnemySoldierKamikazeDoesntShoot;
    public Sprite SpriteEnemySoldierSwimmerArmored;
    public Sprite[] SpriteEnemyTankSpreadshot;
    public Sprite SpriteEnemyTankSpreadshotDamaged;
    public Sprite SpriteEnemyTankSpreadshotShadow;
    public Sprite SpriteEnemyTargetTutorial2;
    public Sprite SpriteEnemyTargetTutorial2Damaged;
    public Sprite SpriteEnemyTargetTutorial2Shadow;
    public Sprite SpriteEnemyTurretSide;
    public Sprite SpriteEnemyTurretSideDamaged;
    public Sprite SpriteEnemyTurretSideShadow;
    public Sprite SpriteEnemyTurretSideBullet;

    public Sprite SpriteMapMenuButton;

    public Sprite SpritePoisonGreen;
    public Sprite SpritePoisonGreenDamage;

    /// <summary>
    /// Extra background sprites with no matching path string in this class. They are reachable only
    /// through these fields.
    /// </summary>
    public Sprite SpriteLevelBackground4Newest;
    public Sprite SpriteLevelBackgroundNight;
    public Sprite SpriteLevelBackgroundGreen;
    public Sprite SpriteLevelBackgroundNew4;
    public Sprite SpriteLaserSubGuidedBullet;
    public Sprite SpriteGasBullet;
    public Sprite SpriteGasBulletDamaged;

    public Sprite SpriteLevelShootingTutorial;
    public Sprite SpriteLevelWaterBackground4;
    public Sprite SpriteLevelBackgroundTesting;
    public Sprite SpriteLevelBackgroundNewTest1;
    public Sprite SpriteLevelBackgroundNew1;

    /// <summary>
    /// SpriteGoalArrow is a single sprite, while SpriteGoalBKG is an array. ImgGoalBKG is a single
    /// path.
    /// </summary>
    public Sprite SpriteGoalArrow;
    public Sprite[] SpriteGoalBKG;

    public Sprite SpriteBackgroundJungle;
    public Sprite SpriteLeaderboardsTemplate;
    public Sprite SpriteLevelBackgroundTest2;


    public Sprite SpriteAlly;
    public Sprite SpriteAmmo;

    /// <summary>
    /// SpriteScoreTitle is an array, while ImgScoreTitle is a single path string.
    /// </summary>
    public Sprite[] SpriteScoreTitle;
    public Sprite[] SpritePowerUpMarker;
    public Sprite[] SpritePropelerPiece;
    public Sprite[] SpriteHitEffectBlood;
    public Sprite SpriteWeakSpot;
    public Sprite[] SpriteGameStars;
    public Sprite[] SpriteLifeIcon2;
    public Sprite SpriteUIBkg;
    public Sprite SpriteUIHeart;
    public Sprite SpriteUI;

    /// <summary>
    /// The SpriteDot fields are plain Sprite references like the rest. Nothing here ties the suffix
    /// in a name to the sprite's content, which comes only from the Inspector assignment.
    /// </summary>
    public Sprite SpriteDot00000FF;
    public Sprite SpriteLevelBackgroundGroundTemplate;
    public Sprite SpriteLevelBackgroundWaterTemplate;
    public Sprite SpriteShootTarget;

    public Sprite SpriteDotBlack;
    public Sprite SpriteChallengeProgressBar;
    public Sprite SpriteChallengeProgressBarBKG;
    public Sprite SpriteObstacle;
    public Sprite SpriteConnector;
    public Sprite SpriteDot00ff00;
    public Sprite SpriteDot261A14;
    public Sprite SpriteDot310A00;
    public Sprite SpriteDot653E2A;
    public Sprite SpriteDot150000;
    public Sprite SpriteDot332200;
    public Sprite SpriteDotA19480;
    public Sprite SpriteDotaa0000;
    public Sprite SpriteDotcccc00;
    public Sprite SpriteDotD3C7BE;
    public Sprite SpriteDotFEDD00;
    public Sprite SpriteDotffffff;
    /// <summary>
    /// Unlike the Img strings at the top, these Img-prefixed fields are Sprite references filled in
    /// the Inspector. They are not paths.
    /// </summary>
    public Sprite ImgAirPlaneEasy;
    public Sprite ImgAirPlaneEasyShadow;
    public Sprite ImgAirPlaneEasyDamage;
    public Sprite ImgHelicopterScreenBackground;
    public Sprite SpriteDamageAlarmTower;

    /// <summary>
    /// From here on, many Sprite fields repeat the names of the Img path strings with Sprite in
    /// place of Img, such as SpriteShieldGas for ImgShieldGas. The pairs are linked only by name,
    /// so a path and its sprite can point at different assets without any error here.
    /// </summary>
    public Sprite SpriteShieldGas;
    public Sprite SpriteFortress;
    public Sprite SpriteShieldGasDamage;
    public Sprite SpriteSpotlight;
    public Sprite SpriteQuickMenuBKG;
    public Sprite SpriteHUDBKG;
    public Sprite SpriteNoticedIcon;
    public Sprite SpriteVictoryIcon;
    public Sprite SpriteWrathSprite;
    public Sprite SpriteAmmoGas;
    public Sprite SpriteEnemyBasicCamera;
    public Sprite SpriteEnemyBasicCameraShadow;
    public Sprite SpriteEnemyBasicCameraDamage;
    public Sprite SpriteFireGas;
    public Sprite SpriteFireGasHit;
    public Sprite SpriteStoryNameBKG;

    public Sprite SpriteControlsArrow;
    public Sprite SpriteControlsLMouse;
    public Sprite SpriteControlsRMouse;
    public Sprite SpriteTargetArrow;
    public Sprite SpriteDialogueGuide;
    public Sprite SpriteIntroMSG2;
    public Sprite SpriteObjectives;
    public Sprite SpriteAvatarGeneral;
    public Sprite SpriteAvatarPresident;
    public Sprite SpriteAvatarLawyer;
    public Sprite SpriteAvatarJohn;
    public Sprite SpriteAvatarSarah;
    public Sprite SpriteAvatarHelicopter;
    public Sprite SpriteAchievementSliderBKG;
    public Sprite SpriteAchievementSliderHandle;
    public Sprite SpriteLoreChest;
    public Sprite SpriteShopItemBKG;
    public Sprite SpriteBuyUpgradeButton;
    public Sprite SpriteBuyPreviewUpgradeButton;
    public Sprite SpriteAwardUpgradeUnlockedButton;
    public Sprite SpriteAwardMissionUnlocked;
    public Sprite SpriteAwardMissionUnlocked2;
    public Sprite SpriteReadSprite;
    public Sprite SpriteAwardLoreUnlocked;
    public Sprite SpriteArcadeBKG;
    public Sprite SpriteRankTitleBKG;
    public Sprite SpriteRankBoxBKG;
    public Sprite SpriteRankMedalBKG;
    public Sprite SpriteAchievementIconBKG;
    public Sprite SpriteBadgeDescriptionBKG2;
    public Sprite SpriteMapStoryNext;
    public Sprite SpriteMapStoryPrevious;
    public Sprite SpriteMapStorySkip;
    public Sprite SpriteMapDialogueBKG;
    public Sprite SpriteDialogueBKG;
    public Sprite SpriteDialogueNameBKG;
    public Sprite SpriteStartGameButton;
    public Sprite SpriteCloseWindowButton;
    public Sprite SpriteNukeTargetTruck;
    public Sprite SpriteEnemyGunStarBullet;
    public Sprite SpriteSideMissionProgressIcon;
    public Sprite SpriteIntroMessage;
    public Sprite SpriteEndMessage1;
    public Sprite SpriteEndMessage2;
    public Sprite SpriteStarshipLaserBulletBig;
    public Sprite SpriteSmokeGas;
    public Sprite SpriteSmokeGasDamaged;
    public Sprite SpritePoisonSoldier;
    public Sprite SpritePoisonGasDamage;
    public Sprite SpritePlayerHealthCircle;
    public Sprite SpritePlayerDamageCircle;
    public Sprite SpritePlayerShieldCircle;
    public Sprite SpriteSoldierSuicide;
    public Sprite SpriteSoldierSwimmer;
    /// <summary>
    /// The poison tank and poison nuke tank are arrays, while their path strings are single values.
    /// The turret stays a single sprite.
    /// </summary>
    public Sprite[] SpritePoisonNukeTank;
    public Sprite[] SpritePoisonTank;
    public Sprite SpritePoisonTankTurret;
    public Sprite SpriteZepelinPoisonMissile;
    public Sprite SpritePlayerSpecialGlow;
    public Sprite SpriteBadgeDescriptionBKG;
    public Sprite SpriteA;
    public Sprite SpriteDronShadow;

    public Sprite SpriteBasicTankShadow;
    public Sprite SpriteSubmarineShadow;
    public Sprite SpriteNukeTruckShadow;
    public Sprite SpriteZepelinShadow;
    public Sprite SpriteZepelinMissileShadow;
    public Sprite SpriteTeslaTowerShadow;
    public Sprite SpriteStarshipShadow;
    public Sprite SpriteMIGShadow;

    public Sprite SpriteBasicTankDamage;
    public Sprite SpriteBasicTankTurretDamage;
    public Sprite SpriteAirplaneElectricDamage;
    public Sprite SpriteNukeTruckDamage;
    public Sprite SpriteSubmarineDamage;
    public Sprite SpriteLaserSubmarineTurretDamage;
    public Sprite SpriteDamageMissileSubmarineCannon;
    public Sprite SpriteDamageAirplaneMIG;
    public Sprite SpriteDamageAirplaneSmall;
    public Sprite SpriteDamageSoldier;
    public Sprite SpriteDamageStarshipPart;
    public Sprite SpriteDamageZepelinMissile;
    public Sprite SpriteDamageZepelin;
    public Sprite SpriteDamageTurretTankOrange;
    public Sprite SpriteDamageBoss1;
    public Sprite SpriteDamageBoss1Part;
    public Sprite SpriteDamageTankOrange;

    public Sprite SpriteAirplaneShooterShadow;
    public Sprite SpriteSoldierAllyShadow;
    public Sprite SpriteNoMoneyIcon;
    public Sprite SpriteOptionsBox;
    public Sprite SpriteResetDataWarning;
    /// <summary>
    /// The reset confirmation answers are arrays and the warning is one sprite. Their path strings
    /// are all single values.
    /// </summary>
    public Sprite[] SpriteResetDataYes;
    public Sprite[] SpriteResetDataNo;
    public Sprite SpriteBoss2;
    public Sprite SpriteStoryBottomCover;
    public Sprite[] SpriteShopButton;
    public Sprite SpriteUpgradesButton;
    public Sprite SpriteTitleShop;
    public Sprite SpriteBoss1;
    public Sprite SpriteDeathOverlay;
    public Sprite[] SpriteMedalsMapButton;
    public Sprite SpriteShopMapButton;
    public Sprite SpriteSponsorMapButton;
    public Sprite SpriteOptionsMask;
    public Sprite SpriteLevelPlayButton;
    public Sprite SpritePreloaderPropeler;
    public Sprite SpriteSaveUsMsg;
    public Sprite SpriteBackArrow;
    public Sprite SpriteGlobalInfoBKG;
    public Sprite[] SpriteMiniPlayButton;
    public Sprite SpriteRankingBarLine;
    public Sprite SpriteRankingBarProgress;
    public Sprite SpriteHealthBKG;
    public Sprite SpriteHealthGreenBar;
    public Sprite SpriteHealthReduceBar;
    public Sprite SpriteHealthIcon;
    public Sprite SpriteSpecialYellowBar;
    public Sprite SpriteSpecialReduceBar;
    public Sprite SpriteSpecialIcon;
    public Sprite SpriteSoldier1;
    public Sprite SpriteTeslaDot;
    public Sprite[] SpriteNukeTankCharge;
    public Sprite SpriteMapFlag;
    public Sprite SpriteMapFlagLocked;
    public Sprite SpriteMapStar;
    public Sprite SpriteMapFrame;
    public Sprite SpritePlayerGlow;
    public Sprite SpriteStarShip;
    public Sprite SpriteStarShipMiddle;
    public Sprite[] SpriteStarShipPart;
    public Sprite SpriteStarShipLaserBullet;
    public Sprite SpriteTankLaser;
    public Sprite SpriteSmokeEffect;
    public Sprite SpriteSpawnPoint;
    public Sprite[] SpriteExplosionEffect;
    public Sprite SpriteAirplaneTrailEffect;
    public Sprite SpriteAirplaneElectricTrailEffect;
    public Sprite SpriteAirplaneSmallTrailEffect;
    public Sprite SpriteAirplaneMIGTrailEffect;
    public Sprite SpriteWaterSplash;
    public Sprite SpriteExplosionWave;
    public Sprite[] SpriteLaserSparkEffect;
    public Sprite[] SpriteBasicTankWaterTrail;
    public Sprite SpriteTeslaTowerLaser;
    public Sprite SpriteGasExplode;
    public Sprite SpriteZepelinMissile;
    public Sprite SpriteDron;
    public Sprite SpriteMinigunBulletSparkle;
    public Sprite SpritePropelerSparkle;
    public Sprite SpritePlayerLaser1;
    public Sprite SpritePlayerLaser2;
    public Sprite SpriteIntroMSG;
    public Sprite[] SpriteNukeButton;
    public Sprite SpriteArrowUpDown;
    public Sprite SpriteInGameMenuBKG;
    public Sprite SpriteTitle;
    public Sprite SpriteLevelIcons;
    public Sprite SpriteWaterTiles1;
    public Sprite[] SpriteOblaci;
    public Sprite SpriteBadges;
    public Sprite SpriteMapa;
    public Sprite SpriteGateDown;
    public Sprite SpriteGateUp;
    public Sprite SpriteBKG;
    public Sprite SpriteUpgradeIcons;
    public Sprite SpriteAirPlaneHard;
    public Sprite SpriteAirPlaneMIG;
    /// <summary>
    /// SpriteBasicTank and SpriteBlastTank further down are separate arrays even though their path
    /// strings are equal. Assign each in the Inspector.
    /// </summary>
    public Sprite[] SpriteBasicTank;
    public Sprite SpriteBasicTankTurret;
    public Sprite SpriteBasicTankBullet;
    public Sprite[] SpriteLaserTank;
    public Sprite SpriteLaserTankTurret;
    public Sprite[] SpriteBlastTank;
    public Sprite SpriteBlastTankTurret;
    public Sprite SpriteBigTank;
    public Sprite SpriteBigTankTurret;
    public Sprite SpriteBigTankBullet;
    public Sprite SpriteNukeTarget;
    public Sprite SpriteSoldierStarship;
    public Sprite SpriteSaucer;
    public Sprite SpriteSaucerLaser;
    public Sprite[] SpriteEnemyMine;
    public Sprite SpriteEnemyBullet;
    public Sprite SpriteZeppelin;
    public Sprite SpriteZeppelin2;
    public Sprite SpriteTeslaTower;
    public Sprite SpriteMIG;
    public Sprite SpriteMissileSubmarineTurret;
    /// <summary>
    /// The homing missile sprite is an array, while the turret above it is a single sprite.
    /// </summary>
    public Sprite[] SpriteMissileSubmarineMissile;
    public Sprite SpriteButtonBKG;
    public Sprite SpriteMenuBKG;
    /// <summary>
    /// Music, sound and pause buttons are arrays, while the options button is a single sprite. The
    /// related path strings are all single values.
    /// </summary>
    public Sprite[] SpriteMusicButton;
    public Sprite[] SpriteSoundButton;
    public Sprite[] SpritePauseButton;
    public Sprite SpriteOptionsButton;
    public Sprite SpriteTitleScreen;
    public Sprite[] SpriteValleLioButton;
    public Sprite SpriteFacebookButton;
    public Sprite SpriteTwitterButton;
    public Sprite[] SpritePlayTitleButton;
    public Sprite[] SpriteCreditsButton;
    public Sprite[] SpriteResetDataButton;
    public Sprite SpriteMapScreen;
    public Sprite[] SpriteOptionBackButton;
    public Sprite[] SpriteOptionRestartButton;
    public Sprite[] SpriteOptionTitleScreenButton;
    public Sprite[] SpriteOptionShopScreenButton;
    public Sprite[] SpriteOptionMapButton;
    public Sprite SpriteOptionAchievementsButton;
    public Sprite SpriteVolumeBKG;
    public Sprite SpriteVolumeSlider;
    public Sprite SpriteSelectedLevelFlag;
    public Sprite SpriteRankingBkg;
    public Sprite SpriteBadgeButton;
    public Sprite[] SpriteMedalButton;
    public Sprite[] SpriteTrophyButton;
    public Sprite SpriteAchievementBKG;
    public Sprite SpriteAchievementIcon;
    public Sprite SpriteUpgradeBackground;


    /// <summary>
    /// Builds a fresh list of the twenty SpritePlayerChopper arrays and stores it in
    /// SpritePlayerChoppers on the component returned by instance. Every read goes through that
    /// static property, so calling this on one Data component while FlxG.state.data refers to
    /// another reads and writes that other component and leaves this one untouched. If
    /// FlxG.state.data is null, the first field read throws a NullReferenceException and nothing is
    /// assigned. Calling it again replaces the list with one built from the fields' current values.
    /// </summary>
    public void setChopperPreviews()
    {
        // Reads instance once to keep the target for the final assignment. The property is already
        // typed Data, so the cast leaves the reference unchanged, and a null instance gives a null
        // self here without throwing.
        Data self = instance as Data;
        // A new list is built on each call, so a reference to the previous list held elsewhere
        // keeps the old contents. The list holds the same array objects as the fields, so changing
        // an element of one of those arrays through the list also changes it in the field.
        List<Sprite[]> p = new List<Sprite[]>();


        // Each index equals the chopper number minus one: index 0 is SpritePlayerChopper1, index 4
        // is SpritePlayerChopper5, and index 19 is SpritePlayerChopper20. An unassigned field adds
        // its current value, null included, because List.Add accepts null. The count therefore
        // stays twenty and later indices do not shift.
        p.Add(instance.SpritePlayerChopper1);
        p.Add(instance.SpritePlayerChopper2);
        p.Add(instance.SpritePlayerChopper3);
        p.Add(instance.SpritePlayerChopper4);
        p.Add(instance.SpritePlayerChopper5);

        // Choppers 6 to 20 continue the same sequence. Inserting a line out of order would shift
        // every later index and change which chopper a given index returns.
        p.Add(instance.SpritePlayerChopper6);
        p.Add(instance.SpritePlayerChopper7);
        p.Add(instance.SpritePlayerChopper8);
        p.Add(instance.SpritePlayerChopper9);
        p.Add(instance.SpritePlayerChopper10);
        p.Add(instance.SpritePlayerChopper11);
        p.Add(instance.SpritePlayerChopper12);
        p.Add(instance.SpritePlayerChopper13);
        p.Add(instance.SpritePlayerChopper14);
        p.Add(instance.SpritePlayerChopper15);
        p.Add(instance.SpritePlayerChopper16);
        p.Add(instance.SpritePlayerChopper17);
        p.Add(instance.SpritePlayerChopper18);
        p.Add(instance.SpritePlayerChopper19);
        p.Add(instance.SpritePlayerChopper20);


        // The assignment comes last, so SpritePlayerChoppers keeps its previous value until the
        // new list is complete. An exception on any Add above leaves the old value in place.
        // Because it writes through self, the target is the component that instance returned at
        // the start of the method.
        self.SpritePlayerChoppers = p;
    }
}
