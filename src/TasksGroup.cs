/*
 * Drives the task screen shown between rounds as a per-frame state machine. update calls
 * updateAnimations, which reads goalState, builds the goal rows or leaderboard rows and the trophy
 * slots, types the completed goal, lets trophies or crowns fall in, erases the old text and types
 * the new goal, and then waits on the Play and Map buttons. DOTween sequence callbacks also write
 * goalState, so control passes back and forth between frame polling and tween completion. After
 * Play, onStartedMovingToHUD tweens the text, panel, slots and arrow to the side HUD and records
 * every start and end value in static fields. returnFrameToCenter and onStartedMovingToCenter read
 * those fields to tween the same pieces back. On the first round a helicopter landing follows, and
 * then spawning is switched on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using NorsaRio;
using Flixel;

public class TasksGroup : FlxGroup
{
    /// <summary>
    /// The stages of the screen. updateAnimations tests them in the order its blocks appear. A
    /// state set by an earlier block in the same call can therefore run in that same frame, for
    /// example INITIAL_SETUP into SHOW_GOAL_COMPLETE_TEXT into UPDATING_GOAL_COMPLETE_TEXT. A state
    /// set by a tween callback, or set after its block has already been passed, is handled on the
    /// next update.
    /// </summary>
    enum GoalState
    {
        HELICOPTER_LANDING_START,
        INITIAL_SETUP,
        HELICOPTER_LANDING_UPDATE,
        HELICOPTER_LANDING_END,
        SHOW_GOAL_COMPLETE_TEXT,
        UPDATING_GOAL_COMPLETE_TEXT,
        LEADERBOARD_TRANSITION_START,
        LEADERBOARD_TRANSITION_UPDATE,
        LEADERBOARD_TRANSITION_END,
        SHOW_NEW_GOAL_TEXT,
        UPDATING_NEW_GOAL_TEXT,
        GOAL_TEXT_SHOWN,
        HIDE_GOAL_TEXT,
        UPDATING_HIDE_GOAL_TEXT,
        GOAL_TEXT_FLYING_TO_HUD,
        AFTER_HELICOPTER_LANDED,
        GAME_OVER_FAILED,
        UPDATING_GAME_OVER_FAILED,
        TROPHIES_FALLING_IN,
        UPDATING_TROPHIES_FALLING_IN,
        SURVIVAL_SWITCH_TO_NEW_3_TASKS,
        SURVIVAL_SWITCH_TO_NEW_3_TASKS_UPDATE,
        START_RECEIVING_CROWN,
        UPDATE_RECEIVING_CROWN
    }
    /// <summary>
    /// Survival crown tab sprites, one per Const.MAX_CROWNS_PER_LEVEL, in left-to-right order. The
    /// crown-falling block indexes them by crown count minus one.
    /// </summary>
    List<FlxSprite> tabs;
    private FlxGroup tabsGroup;
    /// <summary>
    /// Animation names registered on every crown tab: SELECTED plays frame 1 and NOT_SELECTED plays
    /// frame 0.
    /// </summary>
    private static string SELECTED = "selected";
    private static string NOT_SELECTED = "not_selected";
    /// <summary>
    /// The most recently constructed group. The static hideText works on it, and clean also writes
    /// endText through it.
    /// </summary>
    public static TasksGroup instance;
    GoalTextResizableBKG realBKG;
    public BlockyText unlockedMissionText;
    FlxSprite taskArrow;
    Flixel.Button currentButton;
    Flixel.Button playButton;
    Flixel.Button mapButton;
    FlxGroup starsGroup;
    GoalTextButton currentTaskButton;
    FlxGroup tasksGroup;
    /// <summary>
    /// Seconds spent in LEADERBOARD_TRANSITION_UPDATE. It is reset to zero each time
    /// LEADERBOARD_TRANSITION_START is entered.
    /// </summary>
    float leaderboardTransitionTimer = 0;
    FlxSprite completedArrowIcon;
    public static int RANK_TEXT_FONT_SIZE = 20;
    public static int TEXT_SIZE = 24;
    FlxSprite survivalTrophiesBlackBackgroundSprite;

    public GoalType goalType;
    /// <summary>
    /// Starts at INITIAL_SETUP so that the first update builds the whole UI. Construct itself only
    /// records its arguments.
    /// </summary>
    GoalState goalState = GoalState.INITIAL_SETUP;
    public BlockyText goalText;
    FlxSprite bkg;
    GameText getStarExplanationText;
    bool isStartPositionSet;
    /// <summary>
    /// Another TasksGroup handed in by the caller. initialSetup clears its goal text, and
    /// onStartedMovingToHUD hides it and drops the reference.
    /// </summary>
    TasksGroup oldGoalTextWarning;
    bool isTargetSet;
    int targetStarIndex;
    Sequence goalBackgroundAnimation;
    FlxSprite blackBKG;
    float timeWhileSettingGoalTextIsEnabled;
    FlxSprite goalArrow;
    Sequence goalArrowMovingAnimation;
    bool resetMenuProgress;

    float createPlayButtonTimer;
    float hidePlayButtonTimer;
    public static float GOAL_TEXT_WIDTH = 2000;
    float GOAL_TEXT_X;
    public float groupY = 80;
    /// <summary>
    /// Characters still waiting to be typed into goalText. onTextAdded and onCompletedTextAdded
    /// take them from the front, and onPlayButtonClicked drains whatever is left.
    /// </summary>
    string endText = string.Empty;
    float goalTextXOffset = 12;
    string completedGoalText = string.Empty;
    string currentGoalText = string.Empty;
    /// <summary>
    /// Set by showNewEmptyTasksList when the survival task set is cleared after a crown.
    /// </summary>
    public static bool showingNewTasks = false;

    bool isEndScreen;
    public bool helicopterLandedState;
    private bool helicopterLandingAnimationStarted;
    private float landingTimer = 0f;
    public AudioSource propelerSound;
    private bool playedRobotSFX;
    public bool forceEndTextToEmpty;
    bool playedVoicesFlag;
    /// <summary>
    /// Length in seconds of the landing tweens. It is also the divisor for landing progress and for
    /// the shake fade in helicopterLandingUpdate.
    /// </summary>
    float totalLandingTime = 1.6f;
    bool allCrownsCollected;
    /// <summary>
    /// Scales several tween durations. For example, the 0.8 s move to the HUD becomes 0.56 s and
    /// the 0.3 s arrow slide becomes 0.21 s. The erase and colour-flash tweens do not use it.
    /// </summary>
    public float tweensSpeedMulti = 0.7f;
    private Sequence crownSequence;
    /// <summary>
    /// Set by onGoalTextShown once typing has finished. If it is still false when Play is pressed,
    /// onPlayButtonClicked must flush the remaining text itself.
    /// </summary>
    private bool playButtonTriggeredAutomatically;
    /// <summary>
    /// Makes onPlayButtonClicked act only once, even if Enter and a mouse click both reach it.
    /// </summary>
    private bool playButtonClicked;
    /// <summary>
    /// When true, update adds the frame time to life every frame.
    /// </summary>
    public bool startsMovingWhenClicked = true;

    /// <summary>
    /// Records the setup arguments, but score mode replaces any goalType with CLIMB_LEADERBOARDS.
    /// It registers this group as instance, forces the cursor visible and disables spawning.
    /// Spawning comes back later through startSpawningTimerEnabled in update. The sprites are not
    /// created here; they are built on the first update in INITIAL_SETUP.
    /// </summary>
    public void Construct(TasksGroup oldGoalTextWarning = null, bool moveToHud = true, bool resetMenuProgress = true,
                          float groupY = 80, GoalType goalType = GoalType.TASKS, bool isEndScreen = false)
    {
        if (Level.isScoreMode) {
            goalType = GoalType.CLIMB_LEADERBOARDS;
        }
        this.isEndScreen = isEndScreen;
        instance = this;
        this.goalType = goalType;
        this.groupY = groupY;
        this.resetMenuProgress = resetMenuProgress;
        game.forceCursorVisible = true;
        this.oldGoalTextWarning = oldGoalTextWarning;
        level.isSpawningEnabled = false;
        base.Construct(0);
        SFX.MenuObjectives();
    }
    /// <summary>
    /// Empties the current instance's goal text and pending endText and sets forceEndTextToEmpty,
    /// so later typing callbacks type nothing. update calls this every frame while
    /// game.hideGoalText is set. It does nothing when no instance exists.
    /// </summary>
    public static void hideText()
    {
        if (TasksGroup.instance != null) {
            if (TasksGroup.instance.goalText != null) {
                TasksGroup.instance.goalText.text = string.Empty;
            }
            if (TasksGroup.instance.endText != null) {
                TasksGroup.instance.endText = string.Empty;
            }
            TasksGroup.instance.forceEndTextToEmpty = true;
        }
    }
    /// <summary>
    /// Ends the landing. It is either the last callback of the helicopterLandingInit sequence or is
    /// called directly by onGoalTextReachedSideMenu for later survival levels. It stops the
    /// propeller loop, gives control back to the player, and moves to AFTER_HELICOPTER_LANDED. That
    /// state has no block in updateAnimations, so the state machine rests there.
    /// </summary>
    void onHelicopterLanded()
    {
        game.isHelicopterLanding = false;

        helicopterLandedState = true;
        if (propelerSound != null) {
            propelerSound.Stop();
        }
        player.scaleX = player.scaleY = 1f;
        goalState = GoalState.AFTER_HELICOPTER_LANDED;

        player.playerInteractionDisabled = false;
        game.menu.showAllProgressionIconsOnStartWithDelay();
    }
    /// <summary>
    /// Starts the landing look: the propeller loop sound, player and propeller at 3.5x scale, and
    /// player angle 405. Scale eases to 1 and angle to 270 over totalLandingTime with InQuad, a
    /// turn of 135 degrees. The player's position is not tweened here; helicopterLandingUpdate
    /// moves it every frame while the state is HELICOPTER_LANDING_UPDATE.
    /// </summary>
    void helicopterLandingInit()
    {
        float distance = 500;
        propelerSound = SFX.PlayerPropellerRotationLoop();
        float xScale = 3.5f;
        player.scaleY = player.scaleX = xScale;
        player.propeler.scaleX = player.propeler.scaleY = xScale;
        float angle = 405;
        player.angle = angle;
        // Append starts the sequence and each Join runs alongside it, so all five tweens share one
        // start and one duration. AppendCallback fires only after all of them end.
        Sequence s = DOTween.Sequence();

        s.Append(DOTween.To(newX => { player.scaleX = newX; }, xScale, 1, totalLandingTime).SetEase(Ease.InQuad));
        s.Join(DOTween.To(newX => { player.scaleY = newX; }, xScale, 1, totalLandingTime).SetEase(Ease.InQuad));
        s.Join(DOTween.To(newX => { player.angle = newX; }, angle, 270, totalLandingTime).SetEase(Ease.InQuad));

        s.Join(DOTween.To(newX => { player.propeler.scaleX = newX; }, xScale, 1, totalLandingTime).SetEase(Ease.InQuad));
        s.Join(DOTween.To(newX => { player.propeler.scaleY = newX; }, xScale, 1, totalLandingTime).SetEase(Ease.InQuad));

        s.AppendCallback(onHelicopterLanded);

        s.Play();

    }
    /// <summary>
    /// Runs every frame during HELICOPTER_LANDING_UPDATE and does not change the state itself. The
    /// player is placed behind its heading (angle plus 180) at a distance that eases from 500 down
    /// to 0 as landing progress goes from 0 to 1.
    /// </summary>
    void helicopterLandingUpdate()
    {
        // Progress is landingTimer mapped from [0, totalLandingTime] to [0, 1] and clamped. With a
        // 1.6 s landing, 0.8 s gives 0.5. The quadInOut of that progress is then mapped linearly
        // from 500 down to 0.
        float landingTimerT = scaleclamp(landingTimer, 0, totalLandingTime, 0f, 1);
        float outlineDistance = scaleclamp(UTween.quadInOut(landingTimerT), 0, 1, 500, 0);
        player._x = FlxG.center + lengthdir_x(outlineDistance, player.angle + 180);
        player._y = FlxG.center + lengthdir_y(outlineDistance, player.angle + 180);
        landingTimer += timeElapsed;

        // Shake strength fades as landing proceeds: (1.2 - 0/1.6) * 0.3 = 0.36 at the start and
        // (1.2 - 1) * 0.3 = 0.06 at the end. Each frame requests a 0.3 s shake.
        FlxG.camera.shake((1.2f - landingTimer / totalLandingTime) * 0.3f, 0.3f);

        // After 0.6 s, update starts its spawn timer, which turns level.isSpawningEnabled on a
        // moment later, before the landing tween ends.
        if (landingTimer > 0.6f) {
            startSpawningTimerEnabled = true;
        }
        // The robotic sound plays once per landing, 0.05 s in. The task-start sound is added only
        // when no task has been finished yet in this play.
        if (landingTimer >= 0.05f && !playedRobotSFX) {
            playedRobotSFX = true;
            SFX.HelicopterReadyRoboticSounds();
            if (level.totalTasksFinishedInRowThisPlay == 0) {
                SFX.TaskStarting();
            }
        }
    }
    /// <summary>
    /// Same effect as hideText, for this group: empties the goal text and endText and sets
    /// forceEndTextToEmpty so any typing still queued adds nothing.
    /// </summary>
    public void clean()
    {
        if (goalText != null) {
            goalText.text = string.Empty;
        }
        TasksGroup.instance.endText = string.Empty;
        forceEndTextToEmpty = true;
    }
    /// <summary>
    /// Runs once, when START_RECEIVING_CROWN is handled. It clears the goals list, zeroes the task
    /// counters through showNewEmptyTasksList, switches to SURVIVAL_SWITCH_TO_NEW_3_TASKS, kills a
    /// running crown fall tween and shakes the camera.
    /// </summary>
    void onSurvivalCrownReceived()
    {
        level.goalsList = new List<string>();
        showNewEmptyTasksList();

        goalState = GoalState.SURVIVAL_SWITCH_TO_NEW_3_TASKS;

        if (crownSequence != null) {
            crownSequence.Kill();
        }

        FlxG.camera.shake(0.05f, 0.5f);
    }
    /// <summary>
    /// The state machine, called once per frame from update before base.update. Each block is a
    /// separate if, not else-if, so a block that sets a state handled further down lets that later
    /// block run in the same call. For example, HIDE_GOAL_TEXT with a multiple-of-three count falls
    /// straight into SHOW_NEW_GOAL_TEXT.
    /// </summary>
    void updateAnimations()
    {
        //HELICOPTER LANDING
        if (goalState == GoalState.HELICOPTER_LANDING_START) {
            // The landing sequence starts once; the next state keeps calling
            // helicopterLandingUpdate every frame.
            helicopterLandingInit();
            goalState = GoalState.HELICOPTER_LANDING_UPDATE;
        }
        if (goalState == GoalState.HELICOPTER_LANDING_UPDATE) {
            helicopterLandingUpdate();
        }
        if (goalState == GoalState.START_RECEIVING_CROWN) {
            goalState = GoalState.UPDATE_RECEIVING_CROWN;
            onSurvivalCrownReceived();
        }
        //START TASK3 and Leaderboard Transition
        if (goalState == GoalState.INITIAL_SETUP) {
            // initialSetup must run before createTrophySlots, because slot positions are computed
            // from realBKG.textBackground and taskArrow.height, and both are created in
            // initialSetup. Building the goal rows also fills completedGoalText and
            // currentGoalText, which the branch below reads.
            initialSetup();
            createTrophySlots();
            // Picks the first stage. A score-mode first round waits on the leaderboard. A
            // non-empty completedGoalText, written while the rows were built, shows the
            // completion. Otherwise the new goal is typed straight away.
            if (Level.isScoreMode && level.totalTasksFinishedInRowThisPlay == 0) {
                goalState = GoalState.LEADERBOARD_TRANSITION_START;
            }
            else if (completedGoalText != string.Empty) {
                goalState = GoalState.SHOW_GOAL_COMPLETE_TEXT;

            }
            else {
                goalState = GoalState.SHOW_NEW_GOAL_TEXT;
            }
        }
        if (goalState == GoalState.SHOW_GOAL_COMPLETE_TEXT) {
            // Score mode never types a completed goal; the leaderboard pause stands in for it.
            if (!Level.isScoreMode) {
                showCompletedGoalText();
                goalState = GoalState.UPDATING_GOAL_COMPLETE_TEXT;
            }
            else {
                goalState = GoalState.LEADERBOARD_TRANSITION_START;
            }
        }
        if (goalState == GoalState.LEADERBOARD_TRANSITION_START) {
            leaderboardTransitionTimer = 0;
            goalState = GoalState.LEADERBOARD_TRANSITION_UPDATE;
        }
        if (goalState == GoalState.LEADERBOARD_TRANSITION_UPDATE) {
            leaderboardTransitionTimer += 1 * timeElapsed;
            // Leaves after more than 2 s, or at once when the player no longer exists.
            // onCompletedGoalTextShowed changes goalState, so this exit runs only once.
            if (leaderboardTransitionTimer > 2 || !player.exists) {
                onCompletedGoalTextShowed();
            }
        }
        //SURVIVAL CROWN ANIMATION
        //======================================================================|
        if (goalState == GoalState.TROPHIES_FALLING_IN) {
            //SEE IF THERE'S CROWN TO FALL IN
            if (level.isSurvival && level.tasksCompletedCount % 3 == 0 && LevelSurvivalBase.calculateCurrentCrownsNumber(level.survivalLevel) < 7) {
                // The tab index is the crown count, capped at the number of tabs, minus one. With
                // 3 crowns it uses tab 2, which initialSetup left unselected when exactly three
                // tasks were completed. That tab is reset to NOT_SELECTED, and a crown sprite
                // starts half a tab right of and above the tab and falls onto its x, y.
                FlxSprite tab = tabs[UMath.round(UMath.min(tabs.Count, LevelSurvivalBase.calculateCurrentCrownsNumber(level.survivalLevel))) - 1];
                tab.animation.play(NOT_SELECTED);
                float crownFallingInX = tab._x + tab.width * 0.5f;
                float crownFallingInY = tab._y - tab.height * 0.5f;
                FlxSprite crown = FlxNew.Create<FlxSprite>();
                crown.Construct(0, 0);
                crown.loadGraphic(Data.instance.SpriteLSSlotCrownTab[1]);
                tabsGroup.add(crown);
                crown.x = crownFallingInX;
                crown.y = crownFallingInY;
                activateCrownFallingInAnimation(crown, crownFallingInX, crownFallingInY, tab.x, tab.y);

                // Reaching a crown count of 5 sets allCrownsCollected.
                // onTrophyFallingAnimationFinished then marks the level completed instead of
                // showing the next goal.
                if (LevelSurvivalBase.calculateCurrentCrownsNumber(level.survivalLevel) == 5) {
                    allCrownsCollected = true;
                }
            }
            // ====================
            foreach (var slot in trophySlots) {
                // Every slot that createTrophySlots flagged as unlocking gets
                // onTrophyFallingAnimationFinished as its callback. onCompletedGoalTextShowed
                // enters this state only when at least one such slot exists, so something is
                // always left to call back out of UPDATING_TROPHIES_FALLING_IN.
                if (slot.isUnlocking) {
                    slot.addTrophySlotAnimation(onTrophyFallingAnimationFinished);
                }
            }
            goalState = GoalState.UPDATING_TROPHIES_FALLING_IN;
        }
        //======================================================================|
        if (goalState == GoalState.HIDE_GOAL_TEXT) {
            // The checkmark shown after the completed text is hidden. Mid-set (a count that is not
            // a multiple of 3) with a living player, the text is erased step by step before the
            // next goal. Otherwise erasing is skipped and the new goal starts in this same call.
            completedArrowIcon.exists = false;
            if (level.tasksCompletedCount % 3 != 0 && player.exists) {
                textSequence = DOTween.Sequence();

                float typeTextTimer = 0;
                float accumulatedDelay = 0;
                float accumulatedDelayBefore = 0;
                float delayPerLetter = 0.01f;

                // The step time is constant: each pass adds 0.01 to accumulatedDelay and subtracts
                // the previous total, so every tween lasts 0.01 s. Twenty characters give twenty
                // steps, about 0.2 s. The tween only drives a local timer; it exists for its
                // duration, and the erasing happens in the callback after it.
                for (int i = 0; i < goalText.text.Length; i++) {
                    accumulatedDelay += delayPerLetter;
                    float timeToType = accumulatedDelay - accumulatedDelayBefore;
                    accumulatedDelayBefore = accumulatedDelay;
                    textSequence.Append(DOTween.To(newX => { typeTextTimer = newX; }, 0, 1, timeToType));
                    textSequence.AppendCallback(onHideCompletedGoalText);
                }

                textSequence.AppendCallback(onGoalCompleteTextHidden);
                textSequence.Play();
                goalState = GoalState.UPDATING_HIDE_GOAL_TEXT;
            }
            else {
                goalState = GoalState.SHOW_NEW_GOAL_TEXT;
            }
        }
        // Decides whether the next goal is typed and whether the goal voices play.
        if (goalState == GoalState.SHOW_NEW_GOAL_TEXT) {
            bool playVoice = true;

            // With the player gone nothing is typed and no voice plays, and the state does not
            // change.
            if (!player.exists) {
                playVoice = false;
            }else if (level.isSurvival && level.tasksCompletedCount == 3) {

                //CLEAR 3 TASKS AND ADD NEW ONES
                //=====================================================
                showNewTasksListDelayTimer += timeElapsed;

                // When three survival tasks are done, no new goal is typed. START_RECEIVING_CROWN
                // is tested earlier in updateAnimations, so it is handled on the next frame.
                playVoice = false;
                goalState = GoalState.START_RECEIVING_CROWN;
            } else {
                // The goal is typed while fewer than three tasks are done, and always in score
                // mode. Outside those cases and the survival case above, goalState is left
                // unchanged and this block is checked again next frame.
                if (level.tasksCompletedCount < 3 || Level.isScoreMode) {
                    if (Level.isScoreMode) {
                        // The leaderboard rows are hidden so the new target text can be typed in
                        // their place.
                        foreach (var button in leaderboardButtons) {
                            if (button != null) {
                                button.exists = false;
                            }
                        }
                    }
                    showGoalText();
                    goalState = GoalState.UPDATING_NEW_GOAL_TEXT;

                    // After a task has been finished, the arrow slides from the slot just earned
                    // (startTaskArrowX) to the next slot (targetTaskArrowX). Both values are set
                    // in createTrophySlots. On the first task of a play there is no slide, and the
                    // arrow stays on the current slot.
                    if ((level.tasksCompletedCount > 0 && !Level.isScoreMode) || (Level.isScoreMode && level.totalTasksFinishedInRowThisPlay > 0)) {
                        SFX.ArrowMovingTowardsNextTask();
                        Sequence s = DOTween.Sequence();
                        s.Append(DOTween.To(newX => { taskArrow.x = newX; }, startTaskArrowX, targetTaskArrowX, 0.3f * tweensSpeedMulti).SetEase(Ease.InQuad));
                        s.OnComplete(onTaskArrowReachedTarget);
                        s.Play();
                    }
                }

                if (!Level.isScoreMode && level.tasksCompletedCount == 3) {
                    playVoice = false;
                }
            }
            //PLAY ROBOT SPEAK
            //==========================
            if (playVoice && player.exists && player.lives > 0 && !playedVoicesFlag) {
                playedVoicesFlag = true;
                foreach (var item in level.goalVoices) {
                    Voices.playVoice(item);
                }
            }
            //=====================
        }

        // Runs while the goal is typing. Play appears after 0.2 s so the player can skip the
        // typing. Arrow keys switch from the mouse cursor to keyboard selection, and Enter
        // activates the highlighted button.
        if (goalState == GoalState.UPDATING_NEW_GOAL_TEXT) {
            createPlayButtonTimer += timeElapsed;
            if (createPlayButtonTimer > 0.2f && playButton == null) {
                createPlayButton();
            }
            if (Controls.MENU_MOVE_LEFT || Controls.MENU_MOVE_RIGHT) {
                PlayerCursor.instance.shown = false;
            }
            if (!PlayerCursor.instance.shown) {
                navigateBetweenPlayAndMapButton();
            }
            if (currentButton != null && Controls.MENU_ENTER) {
                currentButton.activate();
            }

        }
        // Same input handling once typing has finished. On the end screen createPlayButton makes
        // nothing, currentButton stays null and this block does nothing.
        if (goalState == GoalState.GOAL_TEXT_SHOWN) {
            if (currentButton != null) {
                if (Controls.MENU_MOVE_LEFT || Controls.MENU_MOVE_RIGHT) {
                    PlayerCursor.instance.shown = false;
                }
                if (!PlayerCursor.instance.shown) {
                    navigateBetweenPlayAndMapButton();
                }
                if (Controls.MENU_ENTER) {
                    currentButton.activate();
                }
            }
        }
        //==========================================================================
        if (goalState == GoalState.GOAL_TEXT_FLYING_TO_HUD) {
            if (currentButton != null) {
                hidePlayButtonTimer += timeElapsed;
                if (hidePlayButtonTimer > 0.3f) {
                    playButton.exists = false;
                    if (mapButton != null) {
                        mapButton.exists = false;
                    }
                }
            }
            // In score mode the arrow follows the next slot after a task was finished this play,
            // and the current slot otherwise. In other modes it follows the next slot mid-set and
            // the current slot when the count is a multiple of 3.
            if (Level.isScoreMode) {
                if (taskArrow != null && taskArrow.exists) {
                    if (level.totalTasksFinishedInRowThisPlay > 0) {
                        taskArrow._x = nextSlot.x + nextSlot.width * 0.5f;
                    }
                    else {
                        taskArrow._x = currentSlot.x + currentSlot.width * 0.5f;
                    }
                }
            }
            else if (level.tasksCompletedCount % 3 != 0 && nextSlot != null) {
                taskArrow._x = nextSlot.x + nextSlot.width * 0.5f;
            }
            else if (currentSlot != null) {
                taskArrow._x = currentSlot.x + currentSlot.width * 0.5f;
            }
        }
        //==========================================================================
        if (goalState == GoalState.GAME_OVER_FAILED) {
            goalState = GoalState.UPDATING_GAME_OVER_FAILED;
        }



    }
    /// <summary>
    /// The crown starts at 10x scale and eases its position and scale to the target over 0.6 *
    /// tweensSpeedMulti s (0.42 s at 0.7) with InQuad. endScale is read before the scale is
    /// overwritten, so the crown ends at the size it had when loaded. The last tween keeps scaleY
    /// at endScale for another 0.35 s.
    /// </summary>
    void activateCrownFallingInAnimation(FlxSprite crown, float startX, float startY, float targetX, float targetY)
    {
        float startScale = 10;
        float endScale = crown.scaleX;
        crown.x = startX;
        crown.y = startY;
        crown.scaleX = crown.scaleY = startScale;
        float time = 0.6f * tweensSpeedMulti;

        crownSequence = DOTween.Sequence();
        crownSequence.Append(DOTween.To(newX => {crown.x = newX; }, startX, targetX, time).SetEase(Ease.InQuad));
        crownSequence.Join(DOTween.To(newX => {crown.y = newX; }, startY, targetY, time).SetEase(Ease.InQuad));

        crownSequence.Join(DOTween.To(newX => {crown.scaleX = newX; }, startScale, endScale, time).SetEase(Ease.InQuad));
        crownSequence.Join(DOTween.To(newX => {crown.scaleY = newX; }, startScale, endScale, time).SetEase(Ease.InQuad));
        // Appended rather than joined, so it adds 0.35 s after the fall with no visible change,
        // which lengthens the sequence.
        crownSequence.Append(DOTween.To(newX => {crown.scaleY = newX; }, endScale, endScale, 0.35f).SetEase(Ease.InQuad));
        crownSequence.Play();
    }

    /// <summary>
    /// Logged when any of the character or size loops exceeds its 100-iteration cap.
    /// </summary>
    void warningInfiniteLoop()
    {
        log("WAAARNING INFINITE LOOOP DETECTED!!!!!!!!!!!!");
    }

    /// <summary>
    /// Progress is saved before leaving for the level selection screen.
    /// </summary>
    void onMapButtonClicked()
    {
        game.saveProgress();
        game.exitGame("LevelSelectionScreen");
    }

    /// <summary>
    /// Runs only on the first press. Play, Map and the mission text fall at 400 px/s until
    /// GOAL_TEXT_FLYING_TO_HUD removes the buttons. If typing was still running, the remaining text
    /// is flushed first. The move to the HUD then starts, and any colour flash is stopped.
    /// </summary>
    void onPlayButtonClicked()
    {
        if (!playButtonClicked) {
            playButton.velocity.y = 400;
            if (mapButton != null) {
                mapButton.velocity.y = playButton.velocity.y;
            }
            unlockedMissionText.velocity.y = 400;

            // playButtonTriggeredAutomatically is still false only while the goal is typing. In
            // that case the text is completed here and onGoalTextShown is called by hand before
            // the typing sequence is forced to its end.
            if (!playButtonTriggeredAutomatically) {
                int maxLoops = 0;
                // Each forced onTextAdded call moves one visible character, or one whole <...>
                // tag, into goalText without the typing sound. The loop stops when endText is
                // empty or after 100 calls.
                while (endText.Length > 0) {
                    onTextAdded(true);

                    maxLoops += 1;
                    if (maxLoops > 100) {
                        warningInfiniteLoop();
                        break;
                    }
                }
                onGoalTextShown();
                showGoalTextSequence.Complete();
            }
            playButtonClicked = true;
            onStartedMovingToHUD();

            goalState = GoalState.GOAL_TEXT_FLYING_TO_HUD;

            // The flash sequence is killed without completing, so goalText is set back to its
            // steady colour and underlay rather than being left on an alternate frame.
            if (colorTextSequence != null) {
                colorTextSequence.Kill(false);
                colorTextSequence = null;
                goalText.color = 0xFFC500;
                goalText.setUnderlay(0x000000, 90, 0.5f, 0);
            }
        }
    }

    /// <summary>
    /// Builds every sprite for the screen. In CLIMB_LEADERBOARDS it makes the leaderboard rows;
    /// otherwise it makes three goal rows, plus a fourth on END_SCREEN_3_TASKS_COMPLETED. Survival
    /// adds crown tabs. The goal text itself stays hidden until showGoalText or
    /// showCompletedGoalText fills it.
    /// </summary>
    void initialSetup()
    {
        if (oldGoalTextWarning != null) {
            oldGoalTextWarning.goalText.text = TXT.Get(TXT.HUD_GOAL_COMPLETE);
            oldGoalTextWarning.goalText.text = string.Empty;
            oldGoalTextWarning.goalText.color = Const.COLOR_TEXT_ORANGE;
            oldGoalTextWarning.goalText.size = 24;
        }

        // The mission-unlocked text is created hidden; showCompletedGoalText or createPlayButton
        // places it and shows it.
        starsGroup = FlxNew.Create<FlxGroup>();
        starsGroup.Construct(0);
        add(starsGroup);

        realBKG = FlxNew.Create<GoalTextResizableBKG>();
        realBKG.Construct();
        add(realBKG);
        string missionUnlockedText = TXT.Get(TXT.HUD_NEW_MISSION_UNLOCKED);

        unlockedMissionText = FlxNew.CreateText<BlockyText>();
        unlockedMissionText.Construct(0, 0, FlxG.height, missionUnlockedText, 30, "center", 0xFFC400, Data.FontBombard);
        add(unlockedMissionText);
        unlockedMissionText.exists = false;

        taskArrow = FlxNew.Create<FlxSprite>();
        taskArrow.Construct();
        taskArrow.loadGraphic(Data.instance.TrophySlotArrow);
        add(taskArrow);
        taskArrow.shakesOpposite = false;
        // In score mode starsCount in createTrophySlots is survivalLevel - 3. Once that reaches
        // MAX_STARS_PER_LEVEL, no slot index matches it, so the arrow has nothing to point at and
        // is hidden.
        if (Level.isScoreMode && level.survivalLevel - 3 >= Const.MAX_STARS_PER_LEVEL) {
            taskArrow.exists = false;
        }
        int scoreValue = Mathf.Max(level.starsCollected, saveData.read<int>(SaveData.HIGHSCORE_TROPHIES_COUNT + Level.buttonName) + saveData.read<int>(SaveData.HIGHSCORE_KEYS_COUNT + Level.buttonName));

        // createText finishes at TEXT_SIZE. The bkg sprite below is positioned from this text's y
        // and has two single-frame animations named "0" and "1".
        goalText = createText(level.goalText);
        goalText.adjustSizeToFrame = true;
        int score = 0;
        level.starsCollectedOnStartOfLevel = score;
        scoreValue = level.starsCollected;

        bkg = FlxNew.Create<FlxSprite>();
        bkg.Construct(0, goalText.y);
        bkg.loadGraphic(Data.instance.SpriteGoalBKG, isAnimated: true);
        bkg.animation.add("0", new List<int>() { 0 }, 30, true);
        bkg.animation.add("1", new List<int>() { 1 }, 30, true);
        bkg.animation.play("0");

        bkg.y = goalText.y + 80;
        bkg.x = 0;
        goalText._y = bkg._y;
        goalText.y = goalText.y;
        goalText.x = 0;
        goalText.shakesOpposite = bkg.shakesOpposite = false;
        tasksGroup = FlxNew.Create<FlxGroup>();
        tasksGroup.Construct(0);

        // Right after a game reset the task list is built but not added to the group, so it is not
        // shown.
        if (!FlxState.wasGameReseted) {
            add(tasksGroup);
        }

        // With no server response, local leaderboard data is used. With a response,
        // onGotScoresFromServer falls back to local data itself if the request failed.
        if (goalType == GoalType.CLIMB_LEADERBOARDS) {
            if (game.response == null) {
                createOfflineLeaderboardsTasks();
                log("OFFLINE LEADERBOARD TASKS");
            }
            else {
                onGotScoresFromServer(game.response);
            }
        }
        else {

            // Each createGoalButton call increments trophiesCount, so these three become rows 0, 1
            // and 2 from top to bottom. The row whose index equals tasksCompletedCount becomes
            // currentTaskButton.
            var taskGroupB = createGoalButton(level.goalText, onCurrentTaskClicked);
            var taskGroupC = createGoalButton(level.goalText, onCurrentTaskClicked);
            var taskGroupD = createGoalButton(level.goalText, onCurrentTaskClicked);
            GoalTextButton taskGroupE = null;


            // The extra end-screen row has index 3 and uses the star image.
            if (goalType == GoalType.END_SCREEN_3_TASKS_COMPLETED) {
                taskGroupE = createGoalButton("FIGHT FOR THE HIGHSCORE", onCurrentTaskClicked);
            }

            add(goalText);
            goalText.alignment = "left";
            goalText.size = TEXT_SIZE;
            // goalText sits over the current task row. If no row matched tasksCompletedCount, it
            // falls back to the third row.
            if (currentTaskButton != null) {
                goalText.x = currentTaskButton.x + 6;
                goalText._y = currentTaskButton._y;
            }
            else {
                goalText.x = taskGroupD.x + 6;
                goalText._y = taskGroupD._y;
            }
            goalText.exists = false;

            // With the player gone the rows stop taking input.
            if (!player.exists) {
                taskGroupB.active = taskGroupC.active = taskGroupD.active = false;
                if (taskGroupE != null) {
                    taskGroupE.active = false;
                }
            }
        }


        // One tab per MAX_CROWNS_PER_LEVEL is built. With 3 crowns, tabs 0 and 1 are selected, and
        // tab 2 is selected unless exactly three tasks are done. In that case it starts empty and
        // the crown falls into it in TROPHIES_FALLING_IN.
        if (level.isSurvival) {
            tabs = new List<FlxSprite>();
            tabsGroup = FlxNew.Create<FlxGroup>();
            tabsGroup.Construct(0);
            tasksGroup.add(tabsGroup);
            tabsGroup.scrollFactorX = tabsGroup.scrollFactorY = 0;
            for (int i = 0; i < Const.MAX_CROWNS_PER_LEVEL; i += 1) {
                FlxSprite tab = FlxNew.Create<FlxSprite>();
                tab.Construct();
                tab.loadGraphic(Data.instance.SpriteLSSlotCrownTab, true);
                tabsGroup.add(tab);
                tab.animation.add(NOT_SELECTED, new List<int>() { 0 }, 30, true);
                tab.animation.add(SELECTED, new List<int>() { 1 }, 30, true);
                tabs.Add(tab);
                if (LevelSurvivalBase.calculateCurrentCrownsNumber(level.survivalLevel) - 1 > i
                    || (LevelSurvivalBase.calculateCurrentCrownsNumber(level.survivalLevel) > i && level.tasksCompletedCount != 3)) {
                    tab.animation.play(SELECTED);
                }
                else {
                    tab.animation.play(NOT_SELECTED);
                }
                tab.y = 10;
            }

            // The tabs are spread over 360 px centred on bkg._x.
            float crownLeft = bkg._x - 180;
            float crownRight = bkg._x + 180;
            UMath.distributeUnevenSpritesByX(tabs, crownLeft, crownRight);
        }

        if (currentTaskButton != null) {
            currentTaskButton.active = false;
        }

        // The checkmark icon is created hidden; onCompletedTextAdded places it at the end of the
        // typed text and shows it.
        completedArrowIcon = FlxNew.Create<FlxSprite>();
        completedArrowIcon.Construct();
        completedArrowIcon.loadGraphic(Data.instance.SpriteCompletedIcon);
        completedArrowIcon.exists = false;

    }
    /// <summary>
    /// Offsets goalText left by half its rendered width from realBKG.textBackground._x and gives it
    /// the background's _y. Callers set the text and size first, because textWidth depends on both.
    /// </summary>
    void setGoalTextStartPosition()
    {
        goalText.x = realBKG.textBackground._x - goalText.textWidth * 0.5f;
        goalText._y = realBKG.textBackground._y;
    }

    /// <summary>
    /// Holds the slots so addTrophySlots can swap the whole set at once.
    /// </summary>
    FlxGroup trophySlotsGroup;
    List<TrophySlot> trophySlots;
    /// <summary>
    /// currentSlot is the slot being earned, where the arrow starts. nextSlot is the slot selected
    /// next, where the arrow slides to. Both are chosen in createTrophySlots.
    /// </summary>
    TrophySlot currentSlot;
    TrophySlot nextSlot;
    float startTaskArrowX;
    bool setTaskArrowStartPosition;
    bool setTaskArrowEndPosition;
    float targetTaskArrowX;
    /// <summary>
    /// Takes the previous slot group out of this group, if one exists, before addTrophySlots adds a
    /// new one.
    /// </summary>
    public void removeTrophySlots()
    {
        if (trophySlotsGroup != null) {
            remove(trophySlotsGroup, false);
        }
    }
    /// <summary>
    /// Replaces the displayed slots with slots. In score mode it also adds a black strip, a dot
    /// sprite stretched 206 by 40 from a left origin. The strip stays hidden until
    /// onGoalTextReachedSideMenu shows it in place of the slot frames.
    /// </summary>
    public void addTrophySlots(List<TrophySlot> slots)
    {
        removeTrophySlots();
        trophySlotsGroup = FlxNew.Create<FlxGroup>();
        trophySlotsGroup.Construct(0);
        add(trophySlotsGroup);
        if (Level.isScoreMode) {
            survivalTrophiesBlackBackgroundSprite = FlxNew.Create<FlxSprite>();
            survivalTrophiesBlackBackgroundSprite.Construct();
            survivalTrophiesBlackBackgroundSprite.loadGraphic(Data.instance.SpriteDotBlack);
            trophySlotsGroup.add(survivalTrophiesBlackBackgroundSprite);
            survivalTrophiesBlackBackgroundSprite.scaleX = 206;
            survivalTrophiesBlackBackgroundSprite.scaleY = 40;
            survivalTrophiesBlackBackgroundSprite.originX = 0;
            survivalTrophiesBlackBackgroundSprite.shakesOpposite = false;
            survivalTrophiesBlackBackgroundSprite.x = FlxG.height + 26 - 10 - 6 + 2 + 1 - 4;
            survivalTrophiesBlackBackgroundSprite.y = 324;
            survivalTrophiesBlackBackgroundSprite.exists = false;
        }

        foreach (var slot in slots) {
            trophySlotsGroup.add(slot);
        }
    }
    /// <summary>
    /// Builds one TrophySlot per reward in the panel below realBKG.textBackground and sets each
    /// slot's unlocked, unlocking and selected flags from the player's progress. It also sets the
    /// arrow's start and target x and the currentSlot and nextSlot references that the arrow slide
    /// uses.
    /// </summary>
    void createTrophySlots()
    {
        trophySlots = new List<TrophySlot>();
        // Three slots normally, and MAX_STARS_PER_LEVEL slots in score mode.
        int particlesLength = 3;

        if (Level.isScoreMode) {
            particlesLength = Const.MAX_STARS_PER_LEVEL;
        }


        // The usable width is the background width minus 20 px on each side.
        float posX = realBKG.textBackground.x + 20;
        float realBKGw = realBKG.textBackground.width - 40;
        float xdist = 16;

        float slotWidth = 71;
        // With three slots of 71 px, the space left is split into four equal gaps: the two edges
        // and the two between slots. For example, a 400 px background gives 360 - 213 = 147,
        // divided by 4 = 36.75 px per gap.
        if (particlesLength == 3) {
            realBKGw -= slotWidth * 3;
            realBKGw /= 4;
            posX += realBKGw;
            xdist = realBKGw;
        }
        else if (Level.isScoreMode) {
            realBKGw -= slotWidth * Const.MAX_STARS_PER_LEVEL;
            realBKGw /= 4;
            posX += realBKGw;
            xdist = 6;
            posX -= xdist * 2;
        }

        // Art per slot: survival uses checks on slots 0 and 1 and a crown on slot 2; score mode
        // uses stars; boss levels use a key first and then crowns, or all crowns on a side
        // mission; other side missions use trophies; tutorials put the key on slot 2 and normal
        // levels on slot 0; all remaining slots use trophies.
        for (int i = 0; i < particlesLength; i += 1) {
            Sprite slotFrame;
            Sprite slotTrophy;
            if (level.isSurvival) {
                if (i < 2) {
                    slotFrame = Data.instance.SpriteLSSlotCheck[0];
                    slotTrophy = Data.instance.SpriteLSSlotCheck[1];
                }
                else {
                    slotFrame = Data.instance.SpriteLSSlotCrown[0];
                    slotTrophy = Data.instance.SpriteLSSlotCrown[1];
                }
            }
            else if (Level.isScoreMode) {
                slotFrame = Data.instance.SpriteLSSlotStar[0];
                slotTrophy = Data.instance.SpriteLSSlotStar[1];

            }
            else if (Level.levelData.isBossLevel) {
                if (Level.levelData.isSideMission) {
                    slotFrame = Data.instance.SpriteLSSlotCrown[0];
                    slotTrophy = Data.instance.SpriteLSSlotCrown[1];
                }
                else if (i == 0) {
                    slotFrame = Data.instance.SpriteLSSlotKey[0];
                    slotTrophy = Data.instance.SpriteLSSlotKey[1];
                }
                else {
                    slotFrame = Data.instance.SpriteLSSlotCrown[0];
                    slotTrophy = Data.instance.SpriteLSSlotCrown[1];
                }
            }
            else if (Level.levelData.isSideMission) {
                slotFrame = Data.instance.SpriteLSSlotTrophy[0];
                slotTrophy = Data.instance.SpriteLSSlotTrophy[1];
            }
            else if ((level.isTutorial && i == 2) || (!level.isTutorial && i == 0)) {
                slotFrame = Data.instance.SpriteLSSlotKey[0];
                slotTrophy = Data.instance.SpriteLSSlotKey[1];
            }
            else {
                slotFrame = Data.instance.SpriteLSSlotTrophy[0];
                slotTrophy = Data.instance.SpriteLSSlotTrophy[1];
            }

            bool isCurrentlySelected = false;
            bool shouldBeAddedExtraPoints = false;
            bool isUnlocked = false;
            bool isUnlocking = false;

            // starsCount is the progress value the slot index is compared with: survivalLevel - 3
            // in score mode, tasks completed in survival and tutorial, and stars collected
            // otherwise.
            int starsCount;
            if (Level.isScoreMode) {
                starsCount = level.survivalLevel - 3;
            }
            else if (level.isSurvival) {
                starsCount = level.tasksCompletedCount;
            }
            else if (!level.isTutorial) {
                starsCount = level.starsCollected;
            }
            else {
                starsCount = level.tasksCompletedCount;
            }

            // On the first task of a play, and whenever the player is gone, slots below starsCount
            // are unlocked and the slot at starsCount is both unlocking and selected.
            if (player.exists) {
                if (level.totalTasksFinishedInRowThisPlay == 0) {
                    if (starsCount > i) {
                        isUnlocked = true;
                    }
                    if (starsCount == i) {
                        isUnlocking = isCurrentlySelected = true;
                    }
                }
                else {
                    // After a task finished this play, slot starsCount - 1 is the reward just
                    // earned (unlocking, with extra points), earlier slots are unlocked, and slot
                    // starsCount is selected as the next target. For example, starsCount 2 makes
                    // slot 0 unlocked, slot 1 unlocking and slot 2 selected.
                    if (starsCount - 1 == i) {
                        isUnlocking = true;
                        shouldBeAddedExtraPoints = true;
                    }
                    else if (starsCount > i) {
                        isUnlocked = true;
                    }
                    if (starsCount == i) {
                        isCurrentlySelected = true;
                    }
                }
            }
            else {
                if (starsCount > i) {
                    isUnlocked = true;
                }
                if (starsCount == i) {
                    isUnlocking = isCurrentlySelected = true;
                }
            }
            TrophySlot s = FlxNew.Create<TrophySlot>();
            s.Construct(slotFrame, slotTrophy, isUnlocked, shouldBeAddedExtraPoints, isUnlocking, isCurrentlySelected);
            s.x = posX;
            posX += s.width + xdist;
            // The slot row sits below the background and the arrow, 1 px up.
            s.y = realBKG.textBackground.y + realBKG.textBackground.height + taskArrow.height - 1;


            trophySlots.Add(s);
            // The unlocking slot fixes the arrow's start x and becomes currentSlot. A slot that is
            // selected but not unlocking only records targetTaskArrowX and becomes nextSlot; the
            // arrow's x is put back so it still starts on the earned slot. The centre is written
            // through _x and read back through x.
            if (isUnlocking) {
                taskArrow._x = s.x + s.width * 0.5f;
                startTaskArrowX = taskArrow.x;
                currentSlot = s;
            }
            else if (isCurrentlySelected) {
                float oldArrowPosition = taskArrow.x;
                taskArrow._x = s.x + s.width * 0.5f;
                targetTaskArrowX = taskArrow.x;
                nextSlot = s;
                taskArrow.x = oldArrowPosition;
            }
            taskArrow.y = realBKG.textBackground.y + realBKG.textBackground.height - 1;
        }
        addTrophySlots(trophySlots);
    }
    /// <summary>
    /// When the slide ends, frame animation "0" goes on the slot left behind and "1" on the slot
    /// now pointed at. This needs both currentSlot and nextSlot, which only exist after a task
    /// finished this play, the only case in which the slide runs.
    /// </summary>
    void onTaskArrowReachedTarget()
    {
        currentSlot.frame.animation.play("0");
        nextSlot.frame.animation.play("1");
    }

    /// <summary>
    /// textSequence is used in turn for the completed-text typing, the erase, and the move to or
    /// from the HUD. Each use replaces it with a new sequence.
    /// </summary>
    Sequence textSequence;
    /// <summary>
    /// The colour flash started by onGoalTextShown; onPlayButtonClicked kills it.
    /// </summary>
    Sequence colorTextSequence;
    /// <summary>
    /// The typing of the new goal; onPlayButtonClicked completes it if the player skips.
    /// </summary>
    Sequence showGoalTextSequence;
    float typeTextTimer;
    /// <summary>
    /// The text size and y that fit the HUD frame, worked out in showGoalText or
    /// showCompletedGoalText. onStartedMovingToHUD tweens to them and teleportToSideHUD jumps to
    /// them.
    /// </summary>
    float finalTargetSize;
    float finalTargetY;
    public bool startedMovingToHUD;

    /// <summary>
    /// Shows the goal just completed, green if the player is alive and red if not. It may first
    /// announce an unlocked mission, then fits the text to the HUD frame, places it at double size
    /// in the centre panel, and types the completion arrow. onCompletedGoalTextShowed then decides
    /// the next stage.
    /// </summary>
    void showCompletedGoalText(float delay = 0)
    {
        // The first completion is task 1 on normal levels and task 3 in tutorials. The voice and
        // banner need a living player, no survival, hard mode or side mission, and a zero flag in
        // save data. The flag is saved as 1 under the level name, so this happens once per level.
        if ((level.isTutorial && level.tasksCompletedCount == 3) || (!level.isTutorial && level.tasksCompletedCount == 1)) {
            if (player.exists && player.lives > 0 && !level.isSurvival && !Level.isHardMode && !Level.levelData.isSideMission && saveData.read<int>(SaveData.NEW_MISSION_UNLOCKED_VOICE_PLAYED + Level.levelDataName) == 0) {
                Voices.playVoice(Voices.PlayerWonNewMissionUnlocked);
                saveData.save<int>(SaveData.NEW_MISSION_UNLOCKED_VOICE_PLAYED + Level.levelDataName, 1);
                string missionUnlockedText = TXT.Get(TXT.HUD_NEW_MISSION_UNLOCKED);

                // Without an end screen the banner stays invisible until createPlayButton places
                // it above the Play button.
                unlockedMissionText.exists = true;
                unlockedMissionText.visible = false;

                // On the end screen the banner goes 28 px above the next button, and the next and
                // retry buttons move down 12 px together.
                if (game.endScreen != null) {
                    unlockedMissionText.y = game.endScreen.nextButton.y - 38 + 10;
                    unlockedMissionText.visible = true;
                    game.endScreen.nextButton.y += 12;
                    game.endScreen.retryButton.y = game.endScreen.nextButton.y;
                }
            }
        }
        float delayPerLetter = 0.4f;
        // Only the first <...> tag is removed, and only when '<' is past index 0. For example,
        // "AB<x>CD" becomes "ABCD".
        int startColorCodeIndex = completedGoalText.IndexOf('<');

        if (startColorCodeIndex > 0) {
            int endColorCodeIndex = completedGoalText.IndexOf('>');
            completedGoalText = completedGoalText.Substring(0, startColorCodeIndex) + completedGoalText.Substring(endColorCodeIndex + 1);
        }

        goalText.text = completedGoalText;
        goalText.exists = true;

        float def = goalText.renderedLeftX;
        goalText.alignment = "left";
        float left = goalText.renderedLeftX;
        goalText.renderedLeftX = def;
        float oldX = goalText.x;
        float oldY = goalText.y;

        float oldSize = goalText.size;

        delayPerLetter = 0.8f;
        textSequence = DOTween.Sequence();

        if (delay > 0.01f) {
            textSequence.SetDelay(delay);
        }

        // Fitting starts at size 30 and drops by 1 until the text is no wider than the HUD frame's
        // scaled width minus 34 px, stopping after 100 steps. For example, a 300 px frame at scale
        // 1 allows 266 px.
        finalTargetSize = 30;
        goalText.size = finalTargetSize;
        int maxLoops = 0;
        while (goalText.textWidth > game.menu.frameGoalText.width * game.menu.frameGoalText.scaleX - 34) {
            goalText.size -= 1;

            maxLoops += 1;
            if (maxLoops > 100) {
                warningInfiniteLoop();
                break;
            }
        }
        finalTargetSize = goalText.size;
        // _y is moved onto the HUD frame only to read the target y; y is then restored.
        goalText._y = game.menu.frameGoalText._y;
        finalTargetY = goalText._y;
        goalText.y = oldY;

        // The HUD text size matches the fitted size. The centre panel shows the text at twice that
        // size, and the move to the HUD tweens it back down.
        game.menu.progressGoalText.size = finalTargetSize;
        goalText.size = (int)(finalTargetSize * 2);
        setGoalTextStartPosition();

        float timeToType = 0.8f;

        // Only the completion arrow is queued for typing, and only for a living player.
        if (player.exists) {
            endText = Const.TEXT_SPRITE_GOAL_COMPLETED_ARROW;
        }
        else {
            endText = string.Empty;
        }

        typeTextTimer = 0;
        float accumulatedDelay = 0;
        float accumulatedDelayBefore = 0;
        float delayPerLetterTyping = 0.03f;
        // The loop runs once: a 0.5 * tweensSpeedMulti s pause (0.35 s), then onCompletedTextAdded
        // types the arrow.
        for (int i = 0; i < 1; i++) {
            accumulatedDelay += delayPerLetterTyping;
            float timeToType2 = accumulatedDelay - accumulatedDelayBefore;
            accumulatedDelayBefore = accumulatedDelay;
            textSequence.Append(DOTween.To(newX => { typeTextTimer = newX; }, 0, 1, 0.5f * tweensSpeedMulti));
            textSequence.AppendCallback(onCompletedTextAdded);
        }


        // After the arrow appears, onCompletedGoalTextShowed chooses game over, falling trophies
        // or erasing.
        textSequence.AppendCallback(onCompletedGoalTextShowed);

        textSequence.Play();

        if (player.exists) {
            goalText.color = Const.COLOR_TEXT_GREEN_COMPLETED;
        }
        else {
            goalText.color = Const.COLOR_RED;
        }
        goalText.setUnderlay(0x000000, 90, 0.5f, 0);
    }

    /// <summary>
    /// Moves the next character of endText onto goalText. A '&lt;' makes the loop keep copying
    /// until the matching '&gt;', so a whole tag moves in one call with no typing sound. A plain
    /// character moves alone. With the player alive, the checkmark is placed at the end of the
    /// text, with a sound the first time it appears.
    /// </summary>
    void onCompletedTextAdded()
    {

        bool playSound = true;
        bool removingColorOn = false;
        int maxLoops = 0;
        // When text is forced empty, the queue is dropped and the call adds nothing.
        if (forceEndTextToEmpty) {
            endText = string.Empty;
        }
        while (endText.Length > 0) {
            maxLoops += 1;
            if (maxLoops > 100) {
                warningInfiniteLoop();
                break;
            }
            char c = StringExtension.charAt(endText, 0);
            if (c == '<') {
                removingColorOn = true;

            }
            if (c == '>') {
                removingColorOn = false;

            }
            endText = endText.Substring(1);
            // The icon is positioned from the text width before the character is appended. Its
            // bottom is aligned with the bottom of the text.
            if (player.exists) {
                if (!completedArrowIcon.exists) {
                    SFX.GoalTextGreenCheckmarkAppearedAfterTypingFinished();
                }
                completedArrowIcon.exists = true;
                completedArrowIcon.x = goalText.x + goalText.textWidth;
                completedArrowIcon.y = goalText.y + goalText.textHeight - completedArrowIcon.height;
            }
            goalText.text += c;

            if (removingColorOn) {
                playSound = false;
            }

            if (!removingColorOn) {
                break;
            }
        }
        // The typing sound plays only for a plain character, and only while more remain queued.
        if (playSound && endText.Length > 0) {
            SFX.GoalTextTyping();
        }
    }

    void startLeaderboardTransition()
    {
    }

    /// <summary>
    /// Each call removes the '|' cursor, trims the text from its end, and puts the cursor back
    /// while text remains. A trailing '&gt;' keeps the loop trimming until the matching '&lt;', so
    /// a colour tag disappears in a single step.
    /// </summary>
    void onHideCompletedGoalText()
    {
        bool removingColorOn = false;
        int maxLoops = 0;
        while (goalText.text.Length > 0) {
            maxLoops += 1;
            if (maxLoops > 100) {
                warningInfiniteLoop();
                break;
            }
            goalText.text = goalText.text.Replace("|", string.Empty);
            char c = StringExtension.charAt(goalText.text, goalText.text.Length - 1);
            if (c == '>') {
                removingColorOn = true;

            }
            if (c == '<') {
                removingColorOn = false;

            }
            goalText.text = goalText.text.Substring(0, Mathf.Max(0, goalText.text.Length - 2));

            if (!removingColorOn) {
                if (goalText.text.Length > 0) {
                    goalText.text += "|";
                }
                break;
            }
        }
    }

    /// <summary>
    /// Runs at the end of the erase sequence so the next update types the new goal.
    /// </summary>
    void onGoalCompleteTextHidden()
    {
        goalState = GoalState.SHOW_NEW_GOAL_TEXT;
    }

    /// <summary>
    /// Runs after the completion arrow appears, or when the leaderboard pause ends. With the player
    /// gone it goes to game over. If createTrophySlots marked any slot as unlocking, the trophies
    /// fall in. Otherwise the old text is erased.
    /// </summary>
    void onCompletedGoalTextShowed()
    {
        bool isTrophyReceived = false;
        foreach (var trophySlot in trophySlots) {
            if (trophySlot.isUnlocking) {
                isTrophyReceived = true;
            }
        }
        if (!player.exists) {
            goalState = GoalState.GAME_OVER_FAILED;
        }
        else if (player.exists && isTrophyReceived) {
            goalState = GoalState.TROPHIES_FALLING_IN;
        }
        else {
            goalState = GoalState.HIDE_GOAL_TEXT;
        }
    }

    /// <summary>
    /// The last crown completes the level and leaves goalState alone. Otherwise the next goal is
    /// typed.
    /// </summary>
    void onTrophyFallingAnimationFinished()
    {
        if (allCrownsCollected) {
            level.levelCompleted = true;
        }
        else {
            goalState = GoalState.SHOW_NEW_GOAL_TEXT;
        }
    }

    /// <summary>
    /// Types currentGoalText in the centre panel. It fits the HUD size the same way
    /// showCompletedGoalText does, then moves the whole text into endText and empties goalText. The
    /// sequence holds one 0.024 s step and an onTextAdded call per character, then onGoalTextShown.
    /// For example, 25 characters type in about 0.6 s.
    /// </summary>
    void showGoalText(float delay = 0)
    {
        float delayPerLetter = 0.4f;
        goalText.text = currentGoalText;
        goalText.exists = true;

        goalText.color = 0xFFC500;
        goalText.setBorderStyle(FlxText.OUTLINE, 0x000000, 0, 0);
        goalText.setUnderlay(0xFF8C00, 90, 0.5f, 0);
        float def = goalText.renderedLeftX;
        goalText.alignment = "left";
        float left = goalText.renderedLeftX;
        goalText.renderedLeftX = def;
        float oldX = goalText.x;
        float oldY = goalText.y;

        float oldSize = goalText.size;

        delayPerLetter = 0.8f;
        showGoalTextSequence = DOTween.Sequence();

        // Fit rule: start at 30 and shrink by 1 until the width is at most the HUD frame's scaled
        // width minus 34, with at most 100 steps.
        finalTargetSize = 30;
        goalText.size = finalTargetSize;
        int maxLoops = 0;
        while (goalText.textWidth > game.menu.frameGoalText.width * game.menu.frameGoalText.scaleX - 34) {
            goalText.size -= 1;

            maxLoops += 1;
            if (maxLoops > 100) {
                warningInfiniteLoop();
                break;
            }
        }
        finalTargetSize = goalText.size;
        goalText._y = game.menu.frameGoalText._y;
        finalTargetY = goalText._y;
        goalText.y = oldY;

        game.menu.progressGoalText.size = finalTargetSize;
        goalText.size = (int)(finalTargetSize * 2);

        setGoalTextStartPosition();

        float timeToType = 0.8f;

        // The step count is taken from endText after any force-empty. A tag uses up several
        // characters in one onTextAdded call, so the trailing calls find the queue empty and add
        // nothing.
        endText = goalText.text;
        // With text forced empty no steps are queued, and onGoalTextShown runs as soon as the
        // sequence plays.
        if (forceEndTextToEmpty) {
            endText = string.Empty;
        }
        goalText.text = string.Empty;

        typeTextTimer = 0;
        float accumulatedDelay = 0;
        float accumulatedDelayBefore = 0;
        float delayPerLetterTyping = 0.024f;
        for (int i = 0; i < endText.Length; i++) {
            accumulatedDelay += delayPerLetterTyping;
            float timeToType2 = accumulatedDelay - accumulatedDelayBefore;
            accumulatedDelayBefore = accumulatedDelay;
            showGoalTextSequence.Append(DOTween.To(newX => { typeTextTimer = newX; }, 0, 1, timeToType2));
            showGoalTextSequence.AppendCallback(() => onTextAdded());
        }

        showGoalTextSequence.AppendCallback(onGoalTextShown);

        showGoalTextSequence.Play();

        goalText.color = 0xFFC500;
        goalText.setUnderlay(0xFF8C00, 90, 0.5f, 0);
        goalText.setUnderlay(0x000000, 90, 0.5f, 0);
    }

    /// <summary>
    /// Marks typing as finished and moves to GOAL_TEXT_SHOWN. The goal colour flashes in two
    /// cycles: colorTimer goes 0 to 1 to 0, 0.08 s per leg (0.32 s in total), and updateColor
    /// switches colours at 0.5. createPlayButton has its own guard, so calling it here after the
    /// timed call in UPDATING_NEW_GOAL_TEXT adds no second button.
    /// </summary>
    void onGoalTextShown()
    {
        playButtonTriggeredAutomatically = true;
        goalState = GoalState.GOAL_TEXT_SHOWN;
        colorTextSequence = DOTween.Sequence();
        float timeToType = 0.8f;
        // OnUpdate is chained onto the sequence, so updateColor runs on every update of the whole
        // flash.
        for (int i = 0; i < 2; i++) {
            colorTextSequence.Append(DOTween.To(newX => { colorTimer = newX; }, 0, 1, 0.1f * timeToType).SetEase(Ease.Linear))
                             .OnUpdate(updateColor);
            colorTextSequence.Append(DOTween.To(newX => { colorTimer = newX; }, 1, 0, 0.1f * timeToType).SetEase(Ease.Linear))
                             .OnUpdate(updateColor);
        }
        colorTextSequence.Play();
        createPlayButton();
    }
    /// <summary>
    /// With a Map button, left picks Map and right picks Play. Both are unchecked first so only the
    /// chosen one stays highlighted. Without a Map button the current button is kept highlighted.
    /// </summary>
    void navigateBetweenPlayAndMapButton()
    {
        if (mapButton != null) {
            mapButton.isChecked = playButton.isChecked = false;
            if (Controls.MENU_MOVE_LEFT) {
                currentButton = mapButton;
            }
            if (Controls.MENU_MOVE_RIGHT) {
                currentButton = playButton;
            }
            currentButton.isChecked = true;
        }
        else if (currentButton != null) {
            currentButton.isChecked = true;
        }
    }
    private bool playButtonCreated;
    /// <summary>
    /// Creates Play once, unless this is the end screen, 40 px above the bottom and centred. Play
    /// starts highlighted. If the mission-unlocked banner is active, it is shown 28 px above the
    /// buttons and the buttons move down 12 px.
    /// </summary>
    void createPlayButton()
    {
        if (!isEndScreen && !playButtonCreated) {
            playButtonCreated = true;
            playButton = FlxNew.Create<Flixel.Button>();
            playButton.Construct(0, 0, Data.instance.SpriteNewButtonsPlay, onPlayButtonClicked);
            add(playButton);
            playButton.shakesOpposite = true;
            playButton._x = FlxG.center;
            playButton.y = FlxG.height - playButton.height - 40;
            // Map appears only outside tutorials and after at least one task. Play then moves
            // right and Map left by half their widths so they sit side by side.
            if (!level.isTutorial && level.tasksCompletedCount > 0) {
                mapButton = FlxNew.Create<Flixel.Button>();
                mapButton.Construct(0, 0, Data.instance.SpriteNewButtonsMap, onMapButtonClicked);
                add(mapButton);
                mapButton.shakesOpposite = true;
                mapButton._x = FlxG.center;
                mapButton.y = FlxG.height - mapButton.height - 40;
                playButton.x += playButton.width * 0.5f;
                mapButton.x -= mapButton.width * 0.5f;
            }


            currentButton = playButton;
            currentButton.isChecked = true;
            if (unlockedMissionText.exists) {
                unlockedMissionText.y = playButton.y - 38 + 10;
                unlockedMissionText.visible = true;
                playButton.y += 12;
                if (mapButton != null) {
                    mapButton.y = playButton.y;
                }
            }
        }
    }
    /// <summary>
    /// Same queue logic as onCompletedTextAdded, but a '|' cursor follows each new character. The
    /// old cursor is removed before adding, and the last cursor is removed when the queue empties.
    /// For example, "HI" shows "H|" after the first call and "HI" after the second. forced silences
    /// the typing sound.
    /// </summary>
    void onTextAdded(bool forced = false)
    {
        bool removingColorOn = false;
        bool playSound = true;
        int maxLoops = 0;
        if (forceEndTextToEmpty) {
            endText = string.Empty;
        }
        while (endText.Length > 0) {
            maxLoops += 1;
            if (maxLoops > 100) {
                warningInfiniteLoop();
                break;
            }
            // Removing the cursor first keeps exactly one '|' at the end, since each step appends
            // c + "|".
            goalText.text = goalText.text.Replace("|", string.Empty);
            if (endText.Length <= 0) {
                return;
            }
            char c = StringExtension.charAt(endText, 0);
            if (c == '<') {
                removingColorOn = true;

            }
            if (c == '>') {
                removingColorOn = false;

            }
            endText = endText.Substring(1);
            goalText.text += c + "|";

            if (endText.Length == 0) {
                goalText.text = goalText.text.Replace("|", string.Empty);
            }

            if (removingColorOn) {
                playSound = false;
            }

            if (!removingColorOn) {
                break;
            }

        }

        if (playSound && endText.Length > 0 && !forced) {
            SFX.GoalTextTyping();
        }
    }


    Sequence growBackgroundAnimation;

    /// <summary>
    /// Starts gameplay from the task screen. It tells the level the goal was accepted, plays an
    /// effects-only explosion, and hides the task list and crown tabs. One sequence then moves the
    /// goal text, panel, trophy slots and arrow into the side HUD together. All start and end
    /// values are saved in static fields so they can be tweened back later.
    /// </summary>
    public void onStartedMovingToHUD(float delay = 0)
    {
        FlxState.wasGameReseted = false;
        // Leaderboard goals shown over an end screen first let the game continue past that screen.
        if (goalType == GoalType.CLIMB_LEADERBOARDS && game.endScreen != null) {
            game.continuePlayingAfterEndScreenShown();
        }

        level.onGoalTextClicked();
        SFX.ButtonJustPressed();
        SFX.UIElementsHitsGround();
        // The explosion is taken from the pool and built only on first use. Its flags are cleared
        // so it deals no damage, kills nothing and gives no score; it is only a visual and splash
        // effect.
        StartEndNukeExplosion explosion = game.startEndNukeExplosions.recycleFromThis();
        if (!explosion._constructed) {
            explosion.Construct();
        }
        explosion.reset();
        FlxG.camera.shake(0.01f, 0.3f);
        game.createWaterSplash(explosion, 2.4f);
        explosion.dealsDamage = false;
        explosion.killAllAtEndOfExplosion = false;
        explosion.giveScore = false;
        if (growBackgroundAnimation != null) {
            growBackgroundAnimation.Kill();
        }
        growBackgroundAnimation = null;
        bkg.animation.play("0");

        // The rows and tabs are hidden, and tasksGroup is also taken out of this group.
        starsGroup.exists = false;
        tasksGroup.exists = false;
        remove(tasksGroup, false);
        if (tabsGroup != null) {
            tabsGroup.exists = false;
        }

        game.forceCursorVisible = false;
        // Optionally restarts the menu's progress display with the current goal text, and resets
        // the level's progress.
        if (resetMenuProgress) {
            game.menu.ResetProgress(goalText.text, 12);
            level.resetProgress();
        }
        startedMovingToHUD = true;
        if (oldGoalTextWarning != null) {
            oldGoalTextWarning.exists = false;
            oldGoalTextWarning = null;
        }
        game.menu.progressGoalText.activateFlashWarning();
        // Whatever sequence was running on the text is killed before textSequence is reused for
        // the move.
        textSequence.Kill();
        goalText.color = 0xFFC500;
        textSequence = null;
    
        // Every tween below is joined to the first, so they all run together over 0.8 *
        // tweensSpeedMulti s (0.56 s at 0.7) with InOutQuad.
        float timeToType = 0.8f * tweensSpeedMulti;
        textSequence = DOTween.Sequence();

        oldGoalTextSize = goalText.size;
        oldGoalTextX = goalText.x;
        oldGoalText_Y = goalText._y;

        // The text shrinks back to the fitted HUD size, lands 12 px (goalTextXOffset) left of the
        // menu's progress text, and takes the fitted y.
        targetGoalTextSize = (int)finalTargetSize;
        targetGoalTextX = game.menu.progressGoalText.x - goalTextXOffset;
        targetGoalTextY = finalTargetY;

        textSequence.Append(DOTween.To(newX => { goalText.size = newX; }, oldGoalTextSize, targetGoalTextSize, timeToType).SetEase(Ease.InOutQuad));
        textSequence.Join(DOTween.To(newX => { goalText.x = newX; }, oldGoalTextX, targetGoalTextX, timeToType).SetEase(Ease.InOutQuad));
        textSequence.Join(DOTween.To(newX => { goalText._y = newX; }, oldGoalText_Y, targetGoalTextY, timeToType).SetEase(Ease.InOutQuad));

        //TROPHY SLOTS LAYOUT IN THE SIDE FRAME
        float totalSlotsWidth = 0;
        // The slots are resized so their combined width fills the trophy frame's scaled width
        // minus 60 px.
        for (int i = 0; i < trophySlots.Count; i += 1) {
            totalSlotsWidth += trophySlots[i].width;
        }
        // targetScale is available width divided by total slot width, so the gap formula gives 0
        // before the adjustments below. For example, a 260 px frame with three 71 px slots gives
        // 200 / 213 ≈ 0.94, then 0.97 with 6 px gaps and a 10 px inset.
        float availableWidth = game.menu.frameTrophies.width * game.menu.frameTrophies.scaleX - 60;
        float targetScale = availableWidth / totalSlotsWidth;
        float xdist = (availableWidth - totalSlotsWidth * targetScale) / (trophySlots.Count + 2);
        float posx = game.menu.frameTrophies.x;
        if (trophySlots.Count == 3) {
            posx += 10;
            xdist += 6;
            targetScale += 0.03f;
        }
        // Score mode uses a fixed 0.8 scale and 2 px gaps, starting 18 px left of the frame.
        if (Level.isScoreMode) {
            xdist = 2;
            targetScale = 0.8f;
            posx -= 18;
        }

        //REALBBG
        oldRealBKGPositionX = realBKG._x;
        oldRealBKGPositionY = realBKG._y;

        oldRealBKGScaleX = realBKG.scaleX;
        oldRealBKGScaleY = realBKG.scaleY;

        oldtextBackgroundOffset = realBKG.textBackgroundOffset;
        oldtextFrameMultiplier = realBKG.textFrameMultiplier;

        // The panel goes to a fixed x of 692 and a fixed 0.44 x 1 scale, 30 px higher than before.
        realBKGTargetScaleY = 1;
        realBKGTargetY = realBKG._y - 30;

        targetRealBKGPositionX = 692;
        targetRealBKGPositionY = realBKGTargetY;
        targetRealBKGScaleX = 0.44f;
        targetRealBKGScaleY = realBKGTargetScaleY;
        targettextBackgroundOffset = 74;
        targettextFrameMultiplier = 0.7f;

        textSequence.Join(DOTween.To(newX => { realBKG.x = newX; }, oldRealBKGPositionX, targetRealBKGPositionX, timeToType).SetEase(Ease.InOutQuad));
        textSequence.Join(DOTween.To(newX => { realBKG.scaleX = newX; }, oldRealBKGScaleX, targetRealBKGScaleX, timeToType).SetEase(Ease.InOutQuad));
        textSequence.Join(DOTween.To(newX => { realBKG.y = newX; }, oldRealBKGPositionY, targetRealBKGPositionY, timeToType).SetEase(Ease.InOutQuad));
        textSequence.Join(DOTween.To(newX => { realBKG.scaleY = newX; }, oldRealBKGScaleY, targetRealBKGScaleY, timeToType).SetEase(Ease.InOutQuad));
        textSequence.Join(DOTween.To(newX => { realBKG.textBackgroundOffset = newX; }, targettextBackgroundOffset, 74, timeToType).SetEase(Ease.InOutQuad));
        textSequence.Join(DOTween.To(newX => { realBKG.textFrameMultiplier = newX; }, targettextFrameMultiplier, 0.7f, timeToType).SetEase(Ease.InOutQuad));

        oldtrophySlotsPositions = new List<Point>();
        oldtrophySlotsScale = new List<Point>();
        targettrophySlotsPositions = new List<Point>();
        targettrophySlotsScale = new List<Point>();

        // The slot row's y is 183 px above the bottom of the panel's target position.
        float posy = realBKGTargetY + realBKGTargetScaleY * realBKG.textBackground.height - 190 + 7;
        for (int i = 0; i < trophySlots.Count; i += 1) {
            TrophySlot slot = trophySlots[i];

            float oldX = slot.x;
            float oldY = slot.y;
            float oldSlotScale = slot.scaleX;
            // The slots' starting scale is recorded as 1 whatever their current scale is, so the
            // return tweens bring them back to 1.
            oldtrophySlotsScale.Add(new Point(1, 1));
            oldtrophySlotsPositions.Add(new Point(oldX, oldY));
            targettrophySlotsPositions.Add(new Point(posx, posy));

            targettrophySlotsScale.Add(new Point(targetScale, targetScale));

            textSequence.Join(DOTween.To(newX => { slot.x = newX; }, oldX, posx, timeToType).SetEase(Ease.InOutQuad));
            textSequence.Join(DOTween.To(newX => { slot.y = newX; }, oldY, posy, timeToType).SetEase(Ease.InOutQuad));
            textSequence.Join(DOTween.To(newX => { slot.scaleX = newX; }, oldSlotScale, targetScale, timeToType).SetEase(Ease.InOutQuad));
            textSequence.Join(DOTween.To(newX => { slot.scaleY = newX; }, oldSlotScale, targetScale, timeToType).SetEase(Ease.InOutQuad));
            // In score mode the next slot position advances by the scaled trophy width instead of
            // the scaled slot width.
            if (!Level.isScoreMode) {
                posx += slot.width * targetScale + xdist;
            }
            else {
                posx += slot.trophy.width * targetScale + xdist;
            }
        }

        //TASK ARROW
        oldtcurrentx = taskArrow.x;
        oldtcurrenty = taskArrow.y;

        // The arrow's x is saved for returnFrameToCenter but not tweened here;
        // GOAL_TEXT_FLYING_TO_HUD keeps it on its slot every frame. Its y and scale follow the
        // slot row.
        oldTaskArrowScaleX = 1;
        oldTaskArrowScaleY = 1;

        targetTaskArrowY = posy;
        targetTaskArrowScaleX = targetScale;
        targetTaskArrowScaleY = targetScale;

        textSequence.Join(DOTween.To(newX => { taskArrow.y = newX; }, oldtcurrenty, targetTaskArrowY, timeToType).SetEase(Ease.InOutQuad));
        textSequence.Join(DOTween.To(newX => { taskArrow.scaleX = newX; }, oldTaskArrowScaleX, targetTaskArrowScaleX, timeToType).SetEase(Ease.InOutQuad));
        textSequence.Join(DOTween.To(newX => { taskArrow.scaleY = newX; }, oldTaskArrowScaleY, targetTaskArrowScaleY, timeToType).SetEase(Ease.InOutQuad));
        SFX.TaskWindowScalingMovingTowardsRightSide();
        // onGoalTextReachedSideMenu runs when the move ends.
        textSequence.OnComplete(onGoalTextReachedSideMenu);
        textSequence.Play();

        // Later rounds, and survival levels above 0, give control back and restart spawning
        // immediately. A first round waits for the helicopter landing to do that.
        if (level.totalTasksFinishedInRowThisPlay > 0 || (level.isSurvival && level.survivalLevel > 0)) {

            player.playerInteractionDisabled = false;
            startSpawningTimerEnabled = true;
        }
    }
    /// <summary>
    /// Static snapshot of the arrow values from the last move to the HUD.
    /// </summary>
    static float oldtcurrentx;
    static float oldtcurrenty;
    static float targetTaskArrowY;

    static float oldTaskArrowScaleX;
    static float oldTaskArrowScaleY;
    static float targetTaskArrowScaleX;
    static float targetTaskArrowScaleY;



    /// <summary>
    /// Start and end points and scales per trophy slot, in slot order. The reverse tweens index
    /// them with the current slot list, so onStartedMovingToHUD must have run with the same slot
    /// count.
    /// </summary>
    static List<Point> oldtrophySlotsPositions = new List<Point>();
    static List<Point> oldtrophySlotsScale = new List<Point>();
    static List<Point> targettrophySlotsPositions = new List<Point>();
    static List<Point> targettrophySlotsScale = new List<Point>();




    /// <summary>
    /// Static, so a newer TasksGroup's returnFrameToCenter or onStartedMovingToCenter reuses the
    /// values captured by whichever instance last moved to the HUD.
    /// </summary>
    static float oldGoalTextSize;
    static float oldGoalTextX;
    static float oldGoalText_Y;
    static float targetGoalTextSize;
    static float targetGoalTextX;
    static float targetGoalTextY;
    static float oldRealBKGPositionX;
    static float oldRealBKGPositionY;

    static float oldRealBKGScaleX;
    static float oldRealBKGScaleY;
    static float oldtextBackgroundOffset;
    static float oldtextFrameMultiplier;

    static float realBKGTargetScaleY;
    static float realBKGTargetY;

    static float targetRealBKGPositionX;
    static float targetRealBKGPositionY;
    static float targetRealBKGScaleX;
    static float targetRealBKGScaleY;
    static float targettextBackgroundOffset;
    static float targettextFrameMultiplier;

    /// <summary>
    /// Tweens the goal text, panel, slots and arrow from their HUD values back to the saved centre
    /// values. It hides the progression icons and shows the goal in the completed colour. When the
    /// tween ends, level.createTasksGroup is called.
    /// </summary>
    public void returnFrameToCenter()
    {
        game.menu.progressIconsGroup.exists = false;
        goalText.color = Const.COLOR_TEXT_GREEN_COMPLETED;
        float timeToType = 0.8f * tweensSpeedMulti;
        Sequence t = DOTween.Sequence();
        t.Append(DOTween.To(newX => { goalText.size = newX; }, targetGoalTextSize, oldGoalTextSize, timeToType).SetEase(Ease.InOutQuad));
        t.Join(DOTween.To(newX => { goalText.x = newX; }, targetGoalTextX, oldGoalTextX, timeToType).SetEase(Ease.InOutQuad));
        t.Join(DOTween.To(newX => { goalText._y = newX; }, targetGoalTextY, oldGoalText_Y, timeToType).SetEase(Ease.InOutQuad));

        t.Join(DOTween.To(newX => { realBKG.x = newX; }, targetRealBKGPositionX, oldRealBKGPositionX, timeToType).SetEase(Ease.InOutQuad));
        t.Join(DOTween.To(newX => { realBKG.scaleX = newX; }, targetRealBKGScaleX, oldRealBKGScaleX, timeToType).SetEase(Ease.InOutQuad));
        t.Join(DOTween.To(newX => { realBKG.y = newX; }, targetRealBKGPositionY, oldRealBKGPositionY, timeToType).SetEase(Ease.InOutQuad));
        t.Join(DOTween.To(newX => { realBKG.scaleY = newX; }, targetRealBKGScaleY, oldRealBKGScaleY, timeToType).SetEase(Ease.InOutQuad));
        t.Join(DOTween.To(newX => { realBKG.textBackgroundOffset = newX; }, targettextBackgroundOffset, oldtextBackgroundOffset, timeToType).SetEase(Ease.InOutQuad));
        t.Join(DOTween.To(newX => { realBKG.textFrameMultiplier = newX; }, targettextFrameMultiplier, oldtextFrameMultiplier, timeToType).SetEase(Ease.InOutQuad));

        for (int i = 0; i < trophySlots.Count; i += 1) {
            TrophySlot slot = trophySlots[i];
            float oldX = oldtrophySlotsPositions[i].x;
            float oldY = oldtrophySlotsPositions[i].y;
            float oldSlotScale = oldtrophySlotsScale[i].x;
            t.Join(DOTween.To(newX => { slot.x = newX; }, targettrophySlotsPositions[i].x, oldX, timeToType).SetEase(Ease.InOutQuad));
            t.Join(DOTween.To(newX => { slot.y = newX; }, targettrophySlotsPositions[i].y, oldY, timeToType).SetEase(Ease.InOutQuad));
            t.Join(DOTween.To(newX => { slot.scaleX = newX; }, targettrophySlotsScale[i].x, oldSlotScale, timeToType).SetEase(Ease.InOutQuad));
            t.Join(DOTween.To(newX => { slot.scaleY = newX; }, targettrophySlotsScale[i].y, oldSlotScale, timeToType).SetEase(Ease.InOutQuad));
        }

        // The arrow returns from wherever it is now, not from a saved target, because its x was
        // pinned each frame during the move.
        float oldArrowX = taskArrow.x;
        t.Join(DOTween.To(newX => { taskArrow.x = newX; }, oldArrowX, oldtcurrentx, timeToType).SetEase(Ease.InOutQuad));
        t.Join(DOTween.To(newX => { taskArrow.y = newX; }, targetTaskArrowY, oldtcurrenty, timeToType).SetEase(Ease.InOutQuad));
        t.Join(DOTween.To(newX => { taskArrow.scaleX = newX; }, targetTaskArrowScaleX, oldTaskArrowScaleX, timeToType).SetEase(Ease.InOutQuad));
        t.Join(DOTween.To(newX => { taskArrow.scaleY = newX; }, targetTaskArrowScaleY, oldTaskArrowScaleY, timeToType).SetEase(Ease.InOutQuad));
        // Once the frame is back in the centre, the level builds a new task group.
        t.OnComplete(level.createTasksGroup);
        t.Play();

        foreach (var slot in trophySlots) {
            slot.frame.exists = true;
        }

        if(survivalTrophiesBlackBackgroundSprite != null) {
            survivalTrophiesBlackBackgroundSprite.exists = false;
        }
    }
    

    /// <summary>
    /// Plays the same reverse tweens as returnFrameToCenter but finishes with
    /// onGoalTextReachedSideMenu. Like onStartedMovingToHUD, it re-enables input and spawning for
    /// later rounds and survival levels above 0.
    /// </summary>
    public void onStartedMovingToCenter(float delay = 0)
    {
        FlxState.wasGameReseted = false;

        startedMovingToCenter = true;

        goalText.color = 0xFFC500;
        textSequence = null;
        float timeToType = 0.8f * tweensSpeedMulti;
        textSequence = DOTween.Sequence();

        SFX.TaskWindowScalingMovingTowardsRightSide();
        textSequence.Append(DOTween.To(newX => { goalText.size = newX; }, targetGoalTextSize, oldGoalTextSize, timeToType).SetEase(Ease.InOutQuad));
        textSequence.Join(DOTween.To(newX => { goalText.x = newX; }, targetGoalTextX, oldGoalTextX, timeToType).SetEase(Ease.InOutQuad));
        textSequence.Join(DOTween.To(newX => { goalText._y = newX; }, targetGoalTextY, oldGoalText_Y, timeToType).SetEase(Ease.InOutQuad));

        textSequence.Join(DOTween.To(newX => { realBKG.x = newX; }, targetRealBKGPositionX, oldRealBKGPositionX, timeToType).SetEase(Ease.InOutQuad));
        textSequence.Join(DOTween.To(newX => { realBKG.scaleX = newX; }, targetRealBKGScaleX, oldRealBKGScaleX, timeToType).SetEase(Ease.InOutQuad));
        textSequence.Join(DOTween.To(newX => { realBKG.y = newX; }, targetRealBKGPositionY, oldRealBKGPositionY, timeToType).SetEase(Ease.InOutQuad));
        textSequence.Join(DOTween.To(newX => { realBKG.scaleY = newX; }, targetRealBKGScaleY, oldRealBKGScaleY, timeToType).SetEase(Ease.InOutQuad));
        textSequence.Join(DOTween.To(newX => { realBKG.textBackgroundOffset = newX; }, targettextBackgroundOffset, oldtextBackgroundOffset, timeToType).SetEase(Ease.InOutQuad));
        textSequence.Join(DOTween.To(newX => { realBKG.textFrameMultiplier = newX; }, targettextFrameMultiplier, oldtextFrameMultiplier, timeToType).SetEase(Ease.InOutQuad));

        for (int i = 0; i < trophySlots.Count; i += 1) {
            TrophySlot slot = trophySlots[i];
            float oldX = oldtrophySlotsPositions[i].x;
            float oldY = oldtrophySlotsPositions[i].y;
            float oldSlotScale = oldtrophySlotsScale[i].x;
            textSequence.Join(DOTween.To(newX => { slot.x = newX; }, targettrophySlotsPositions[i].x, oldX, timeToType).SetEase(Ease.InOutQuad));
            textSequence.Join(DOTween.To(newX => { slot.y = newX; }, targettrophySlotsPositions[i].y, oldY, timeToType).SetEase(Ease.InOutQuad));
            textSequence.Join(DOTween.To(newX => { slot.scaleX = newX; }, targettrophySlotsScale[i].x, oldSlotScale, timeToType).SetEase(Ease.InOutQuad));
            textSequence.Join(DOTween.To(newX => { slot.scaleY = newX; }, targettrophySlotsScale[i].y, oldSlotScale, timeToType).SetEase(Ease.InOutQuad));
        }
        textSequence.Join(DOTween.To(newX => { taskArrow.y = newX; }, targetTaskArrowY, oldtcurrenty, timeToType).SetEase(Ease.InOutQuad));
        textSequence.Join(DOTween.To(newX => { taskArrow.scaleX = newX; }, targetTaskArrowScaleX, oldTaskArrowScaleX, timeToType).SetEase(Ease.InOutQuad));
        textSequence.Join(DOTween.To(newX => { taskArrow.scaleY = newX; }, targetTaskArrowScaleY, oldTaskArrowScaleY, timeToType).SetEase(Ease.InOutQuad));

        // In score mode the slot frames come back and the black strip is hidden before the tween
        // starts.
        if (Level.isScoreMode) {
            foreach (var slot in trophySlots) {
                slot.frame.exists = true;
            }
            if (survivalTrophiesBlackBackgroundSprite != null) {
                survivalTrophiesBlackBackgroundSprite.exists = false;
            }
        }
        textSequence.OnComplete(onGoalTextReachedSideMenu);
        textSequence.Play();
        if (level.totalTasksFinishedInRowThisPlay > 0 || (level.isSurvival && level.survivalLevel > 0)) {

            player.playerInteractionDisabled = false;
            startSpawningTimerEnabled = true;
        }

    }

    /// <summary>
    /// Jumps the goal text into its HUD place without a tween, 16 points larger than the fitted
    /// size.
    /// </summary>
    void teleportToSideHUD()
    {
        goalText.size = finalTargetSize + 16;
        goalText._x = game.menu.progressGoalText.x;
        goalText._y = finalTargetY;
    }

    /// <summary>
    /// Starts a fresh set: both task counters go to zero, so the next build treats every row as new
    /// and no task as finished this play.
    /// </summary>
    public void showNewEmptyTasksList()
    {
        showingNewTasks = true;
        level.tasksCompletedCount = 0;
        level.totalTasksFinishedInRowThisPlay = 0;
        game.resetGoalTextsShown(0);

    }
    /// <summary>
    /// Driven from 0 to 1 and back by the flash tweens in onGoalTextShown.
    /// </summary>
    float _colorTimer;
    float colorTimer {
        get {
            return _colorTimer;
        }
        set {
            _colorTimer = value;
        }
    }
    /// <summary>
    /// Below 0.5 the text uses the normal colour and underlay; at 0.5 or more the two colours swap.
    /// The black underlay is applied last on every call.
    /// </summary>
    void updateColor()
    {
        if (colorTimer < 0.5f) {
            goalText.color = 0xFFC500;
            goalText.setUnderlay(0xFF8C00, 90, 0.5f, 0);
        }
        else {
            goalText.color = 0xFF8C00;
            goalText.setUnderlay(0xFFC500, 90, 0.5f, 0);
        }
        goalText.setUnderlay(0x000000, 90, 0.5f, 0);
    }
    void onCurrentTaskClicked()
    {
    }
    /// <summary>
    /// Runs at the end of any move to the HUD. In score mode it swaps the slot frames for the black
    /// strip. It centres short text in the HUD frame, picks what starts play, and attaches the
    /// progression icons 18 px below the text.
    /// </summary>
    void onGoalTextReachedSideMenu()
    {
        SFX.TaskWindowReachedRightSide();
        if (Level.isScoreMode) {
            foreach (var slot in trophySlots) {
                slot.frame.exists = false;
            }
            if (survivalTrophiesBlackBackgroundSprite != null) {
                survivalTrophiesBlackBackgroundSprite.exists = true;
            }
        }

        // Text narrower than the frame minus 24 px is moved right by half the leftover space. For
        // example, a 300 px frame with 200 px of text leaves 76 px, so the text moves 38 px.
        if (goalText.textWidth < game.menu.frameGoalText.width - goalTextXOffset * 2) {
            float space = game.menu.frameGoalText.width - goalTextXOffset * 2 - goalText.textWidth;
            goalText.x += space * 0.5f;
        }
        //FIRST TIME ON THE LEVEL ITS HELICOPTER, THEN FLYING TROPHY
        if (level.totalTasksFinishedInRowThisPlay == 0 && (!level.isSurvival || (level.isSurvival && level.survivalLevel == 0))) {
            goalState = GoalState.HELICOPTER_LANDING_START;
        }
        else if (level.totalTasksFinishedInRowThisPlay == 0 && level.isSurvival) {
            onHelicopterLanded();
        }
        else {
            game.menu.showAllProgressionIconsOnStartWithDelay();
        }
        if (!Const.DISABLE_HUD_WHEN_TAKING_SCREENSHOTS) {
            add(game.menu.progressGroup);
            game.menu.setPositionOfProgressIcons(goalText.y + goalText.textHeight + 18);
        }
    }

    /// <summary>
    /// The rows built for leaderboard goals; SHOW_NEW_GOAL_TEXT hides them in score mode.
    /// </summary>
    List<TextButtonGroup> leaderboardButtons;
    NewGoalTextButton targetTaskButton;
    Sequence pulsatingButtonSequence;
    /// <summary>
    /// Index of the next goal row. createGoalButton reads it and then increments it.
    /// </summary>
    int trophiesCount;
    /// <summary>
    /// The goal row most recently created by any instance.
    /// </summary>
    public static GoalTextButton lastGoalTextButton;
    /// <summary>
    /// Adds result unless it is null or an entry with the same rank is already in the list. User,
    /// target and top are added first, so when a neighbour shares one of their ranks, that same
    /// object stays and IndexOf can find it later.
    /// </summary>
    void addRankToRanksList(List<LeaderboardResult> resultRankings, LeaderboardResult result)
    {
        bool foundResult = false;
        foreach (var item in resultRankings) {
            if (result != null && item.rank == result.rank) {
                foundResult = true;
                break;
            }
        }
        if (foundResult == false && result != null) {
            resultRankings.Add(result);
        }
    }
    void addRankToRanksList(List<UserScore> resultRankings, UserScore result)
    {
        bool foundResult = false;
        foreach (var item in resultRankings) {
            if (result != null && item.rank == result.rank) {
                foundResult = true;
                break;
            }
        }
        if (foundResult == false && result != null) {
            resultRankings.Add(result);
        }
    }

    /// <summary>
    /// Builds the leaderboard rows from local data. It gathers the user, the target, rank 1 and up
    /// to five ranks on each side of the user, removes duplicate ranks, and sorts ascending. It
    /// then trims the list, draws up to seven rows, and places goalText over the target row.
    /// </summary>
    void createOfflineLeaderboardsTasks()
    {
        leaderboardButtons = new List<TextButtonGroup>();
        LeaderboardResult usersResult = level.leaderboardData.GetUsersResultData();
        LeaderboardResult targetResult = level.targetLeaderboardResultData;
        LeaderboardResult firstResult = level.leaderboardData.GetResultDataByRank(1);

        List<LeaderboardResult> beforePlayerResults = new List<LeaderboardResult>();
        List<LeaderboardResult> afterPlayerResults = new List<LeaderboardResult>();
        // Ranks user-1 to user-5 and user+1 to user+5. Any that come back null are skipped by
        // addRankToRanksList.
        for (int i = 0; i < 5; i += 1) {
            beforePlayerResults.Add(level.leaderboardData.GetResultDataByRankForceEvenIfNull(usersResult.rank - i - 1));
            afterPlayerResults.Add(level.leaderboardData.GetResultDataByRankForceEvenIfNull(usersResult.rank + i + 1));
        }

        List<LeaderboardResult> resultRankings = new List<LeaderboardResult>();

        addRankToRanksList(resultRankings, usersResult);
        addRankToRanksList(resultRankings, targetResult);
        addRankToRanksList(resultRankings, firstResult);

        foreach (var item in beforePlayerResults) {
            addRankToRanksList(resultRankings, item);
        }
        foreach (var item in afterPlayerResults) {
            addRankToRanksList(resultRankings, item);
        }


        // Ascending rank, so rank 1 is first.
        resultRankings.Sort(SortByRank);

        // Everything between the first entry and the target is removed. Removal works from the
        // entry just before the target down to index 1, and entries below a removed index do not
        // shift. For example, ranks [1, 5, 6, 7, 8 target] become [1, 8].
        int targetRankIndex = resultRankings.IndexOf(targetResult);
        int beforeTargetResultsIndex = targetRankIndex - 1;

        //HIDING TOO FEW TASKS BEFORE TARGET
        if (beforeTargetResultsIndex > 0) {
            List<LeaderboardResult> newRankings = resultRankings;
            for (int i = 0; i < beforeTargetResultsIndex; i += 1) {
                newRankings.Remove(resultRankings[targetRankIndex - i - 1]);
            }
            resultRankings = newRankings;
        }
        // If more than four entries precede the user, those from index 4 up to the user are
        // removed, leaving the first four and then the user. For example, a user at index 6 loses
        // indices 5 and 4.
        int usersRankingIndex = resultRankings.IndexOf(usersResult);
        beforeTargetResultsIndex = usersRankingIndex - 4;
        //HIDING TOO FEW TASKS BEFORE PLAYER RANK
        if (beforeTargetResultsIndex > 0) {
            List<LeaderboardResult> newRankings = resultRankings;
            for (int i = 0; i < beforeTargetResultsIndex; i += 1) {
                newRankings.Remove(resultRankings[usersRankingIndex - i - 1]);
            }
            resultRankings = newRankings;
        }
        // At most seven rows are drawn. Rows 0 and 1 get twice the 4 px gap below them.
        float gapx = 4;
        float posy = realBKG.textBackground.y + 10;
        for (int i = 0; i < Mathf.Min(7, resultRankings.Count); i += 1) {
            LeaderboardResult result = resultRankings[i];
            if (result != null) {
                TextButtonGroup taskGroup;
                // Row styles: the target row is the current task, the user's row is the completed
                // task, and every other row is a plain ranking.
                if (result.rank == targetResult.rank) {
                    targetTaskButton = createTargetTaskButton(result.rank.ToString(), result.playerName, result.score.ToString(), null);
                    taskGroup = targetTaskButton;
                }
                else if (result.rank == usersResult.rank) {
                    taskGroup = createCompletedTaskButton(result.rank.ToString(), result.playerName, result.score.ToString(), null, false);
                }
                else if (result.rank == firstResult.rank) {
                    taskGroup = createRankingsButton(result.rank.ToString(), result.playerName, result.score.ToString(), Data.instance.SpriteLeaderboardsButtonsBKG[0], Const.COLOR_TEXT_WHITE);
                }
                else {
                    taskGroup = createRankingsButton(result.rank.ToString(), result.playerName, result.score.ToString(), Data.instance.SpriteLeaderboardsButtonsBKG[0], Const.COLOR_TEXT_WHITE);
                }
                if (taskGroup != null) {

                    taskGroup.x = realBKG.textBackground.x + 10;
                    taskGroup.y = posy;
                    posy += (taskGroup.height + gapx);
                    if (i == 0 || i == 1) {
                        posy += (taskGroup.height + gapx);
                    }

                    leaderboardButtons.Add(taskGroup);
                }
            }
        }

        // The previous target text becomes the completed text, and the new target text is stored
        // for the next round.
        level.lastCompletedLeaderboardResultText = level.lastTargetLeaderboardResultText;
        level.lastTargetLeaderboardResultText = level.targetLeaderboardResultText;
        // goalText covers the target row, so the target must be among the drawn rows for
        // currentTaskButton to be set.
        currentTaskButton = targetTaskButton;

        add(goalText);
        goalText.alignment = "left";
        goalText.size = TEXT_SIZE;
        goalText.text = currentTaskButton.text;
        goalText.x = currentTaskButton.x + 6;
        goalText._y = currentTaskButton._y;
        goalText.exists = false;
    }

    /// <summary>
    /// Builds the leaderboard rows from a server reply in the same way as the offline path. It
    /// falls back to local data when the request failed, saves the user's rank under the level
    /// name, and marks the user's row as online.
    /// </summary>
    void onGotScoresFromServer(GetUsersForNextTaskResponse2 response)
    {
        leaderboardButtons = new List<TextButtonGroup>();
        if (response.failed) {
            Debug.Log("Request failed - " + response.error + "\n");
            createOfflineLeaderboardsTasks();
        }
        else {
            log("CREATING LEADERBOARDS BASED ON SERVER DATA");
            UserScore usersResult = response.currentResult;
            UserScore targetResult = response.targetResult;
            UserScore firstResult = response.topResult;

            if (usersResult != null) {

                FlxBasic._saveData.save<int>(SaveData.LEVEL_RANK + Level.levelDataName, usersResult.rank);
            }


            List<UserScore> resultRankings = new List<UserScore>();

            // Deduplicated by rank with user, target and top first, then sorted ascending like the
            // offline list.
            addRankToRanksList(resultRankings, usersResult);
            addRankToRanksList(resultRankings, targetResult);
            addRankToRanksList(resultRankings, firstResult);

            foreach (var item in response.beforePlayerResults) {
                addRankToRanksList(resultRankings, item);
            }
            foreach (var item in response.afterPlayerResults) {
                addRankToRanksList(resultRankings, item);
            }

            resultRankings.Sort(SortByRank);

            //HIDING TOO FEW TASKS BEFORE TARGET
            int targetRankIndex = resultRankings.IndexOf(targetResult);
            // Same trimming as offline: the entries between the top entry and the target are
            // removed, then anything beyond four entries before the user.
            int beforeTargetResultsIndex = targetRankIndex - 1;
            if (beforeTargetResultsIndex > 0) {
                List<UserScore> newRankings = resultRankings;
                for (int i = 0; i < beforeTargetResultsIndex; i += 1) {

                    newRankings.Remove(resultRankings[targetRankIndex - i - 1]);
                }
                resultRankings = newRankings;
            }
            //HIDING TOO FEW TASKS BEFORE PLAYER RANK
            int usersRankingIndex = resultRankings.IndexOf(usersResult);
            beforeTargetResultsIndex = usersRankingIndex - 4;
            if (beforeTargetResultsIndex > 0) {
                List<UserScore> newRankings = resultRankings;
                for (int i = 0; i < beforeTargetResultsIndex; i += 1) {

                    newRankings.Remove(resultRankings[usersRankingIndex - i - 1]);
                }
                resultRankings = newRankings;
            }
            float gapx = 4;
            float posy = realBKG.textBackground.y + 10;
            // Up to seven rows with a double gap after rows 0 and 1. The user's row is only
            // matched when the server returned a user result.
            for (int i = 0; i < Mathf.Min(7, resultRankings.Count); i += 1) {
                UserScore result = resultRankings[i];
                if (result != null) {
                    TextButtonGroup taskGroup;
                    if (result.rank == targetResult.rank) {
                        targetTaskButton = createTargetTaskButton(result.rank.ToString(), result.name, result.score.ToString(), null);
                        taskGroup = targetTaskButton;
                    }
                    else if (usersResult != null && result.rank == usersResult.rank) {
                        taskGroup = createCompletedTaskButton(result.rank.ToString(), result.name, result.score.ToString(), null, true);
                    }
                    else if (result.rank == firstResult.rank) {
                        taskGroup = createRankingsButton(result.rank.ToString(), result.name, result.score.ToString(), Data.instance.SpriteLeaderboardsButtonsBKG[0], Const.COLOR_TEXT_WHITE);
                    }
                    else {
                        taskGroup = createRankingsButton(result.rank.ToString(), result.name, result.score.ToString(), Data.instance.SpriteLeaderboardsButtonsBKG[0], Const.COLOR_TEXT_WHITE);
                    }
                    if (taskGroup != null) {

                        taskGroup.x = realBKG.textBackground.x + 10;
                        taskGroup.y = posy;
                        posy += (taskGroup.height + gapx);
                        if (i == 0 || i == 1) {
                            posy += (taskGroup.height + gapx);
                        }

                        leaderboardButtons.Add(taskGroup);
                    }
                    else {
                        log("OMG IT IS NULLLLL");
                    }
                }
            }


            // The stored leaderboard texts are shifted the same way as offline, and goalText is
            // laid over the target row.
            level.lastCompletedLeaderboardResultText = level.lastTargetLeaderboardResultText;
            level.lastTargetLeaderboardResultText = level.targetLeaderboardResultText;
            currentTaskButton = targetTaskButton;

            add(goalText);
            goalText.alignment = "left";
            goalText.size = TEXT_SIZE;
            goalText.text = currentTaskButton.text;
            log("goal text", goalText.text);
            goalText.x = currentTaskButton.x + 6;
            goalText._y = currentTaskButton._y;
            goalText.exists = false;
        }
    }
    /// <summary>
    /// Ascending rank comparison for List.Sort.
    /// </summary>
    public static int SortByRank(UserScore p1, UserScore p2)
    {
        return p1.rank.CompareTo(p2.rank);
    }
    public static int SortByRank(LeaderboardResult p1, LeaderboardResult p2)
    {
        return p1.rank.CompareTo(p2.rank);
    }
    /// <summary>
    /// Creates the current leaderboard row, with red text if the player is gone. The row shows the
    /// target text with line breaks turned into spaces, but currentGoalText keeps the original with
    /// its breaks for typing.
    /// </summary>
    public NewGoalTextButton createTargetTaskButton(string rank, string playerName, string score, Sprite nextTrophyIcon)
    {
        NewGoalTextButton taskGroup = FlxNew.Create<NewGoalTextButton>();
        string targetText = level.targetLeaderboardResultText.Replace ('\n', ' ');
        if (!player.exists) {
            taskGroup.Construct(targetText, rank, playerName, score, Data.instance.SpriteGoalTextBKGCurrent, Const.COLOR_RED);
        }
        else {
            taskGroup.Construct(targetText, rank, playerName, score, Data.instance.SpriteGoalTextBKGCurrent, 0xE0BA2D);
        }
        targetTaskButton = taskGroup;
        tasksGroup.add(taskGroup);

        currentGoalText = level.targetLeaderboardResultText;
        return taskGroup;
    }
    /// <summary>
    /// With a finished leaderboard task or online data, the row shows the last target text in the
    /// completed style, or the last completed text if the player is gone, and that text becomes
    /// completedGoalText. Otherwise the user's local rank is shown as a ranking row.
    /// </summary>
    public TextButtonGroup createCompletedTaskButton(string rank, string playerName, string score, Sprite completedTrophyIcon, bool isOnline)
    {
        TextButtonGroup taskGroup = null;
        if (level.leaderboardsRankingTaskCompletedCount > 0 || isOnline) {
            taskGroup = FlxNew.Create<NewGoalTextButton>();
            string text = level.lastTargetLeaderboardResultText;
            if (!player.exists) {
                text = level.lastCompletedLeaderboardResultText;
            }
            uint textColor = Const.COLOR_TEXT_GREEN_COMPLETED;
            if (!player.exists) {
                textColor = Const.COLOR_TEXT_WHITE;
            }
            (taskGroup as NewGoalTextButton).Construct(text.Replace ('\n', ' '), rank, playerName, score, Data.instance.SpriteGoalTextBKGCompleted, textColor);
            taskGroup.active = false;
            tasksGroup.add(taskGroup);

            completedGoalText = text;
        }
        else {
            //BECAUSE INTERNET CONNECTION - RIP LEADERBOARDS

            LeaderboardResult usersScoreData = level.leaderboardData.GetUsersResultData();
            // The completed text is filled with a fixed placeholder here. In score mode,
            // SHOW_GOAL_COMPLETE_TEXT goes to the leaderboard pause and never types it.
            taskGroup = createRankingsButton(usersScoreData.rank.ToString(), usersScoreData.playerName, usersScoreData.score.ToString(), Data.instance.SpriteLeaderboardsButtonsBKG[1], Const.COLOR_TEXT_GREEN_COMPLETED);
            completedGoalText = "HMM";
        }
        return taskGroup;
    }

    void pulsateButton()
    {
    }

    /// <summary>
    /// Creates goal row number trophiesCount, styled by how it compares with tasksCompletedCount.
    /// The equal row is current: it stays clickable and its text becomes currentGoalText. Later
    /// rows are blank and grey. Earlier rows show their goalsList text in green. For example, with
    /// one task done, row 0 is completed, row 1 is current and row 2 is next.
    /// </summary>
    GoalTextButton createGoalButton(string text, System.Action onClicked)
    {
        GoalTextButton taskGroup = FlxNew.Create<GoalTextButton>();

        uint overrideTextColor = Const.COLOR_TEXT_WHITE;
        Sprite image = null;
        Sprite trophyBKG = null;
        Sprite textBKG = null;
        bool isCompletedTask = false;
        bool gameOverText = false;
        // A current row with the player gone is coloured red, and its goal is also the text shown
        // as the completion.
        if (level.tasksCompletedCount == trophiesCount) {
            currentGoalText = text.ToUpper();
            currentTaskButton = taskGroup;
            trophyBKG = Data.instance.SpriteGoalTrophyBKGCurrent;
            textBKG = Data.instance.SpriteGoalTextBKGCurrent;
            if (!player.exists) {
                gameOverText = true;
                completedGoalText = text.ToUpper();
            }
        }
        else {
            onClicked = null;
            taskGroup.active = false;
        }
        // Unreached rows hide their goal text.
        if (trophiesCount > level.tasksCompletedCount) {
            trophyBKG = Data.instance.SpriteGoalTrophyBKGNext;
            textBKG = Data.instance.SpriteGoalTextBKGNext;
            text = string.Empty;
            overrideTextColor = Const.COLOR_TEXT_GREY;
        }
        else if (trophiesCount < level.tasksCompletedCount) {
            // Rows are built in order, so completedGoalText ends up as the last completed goal.
            trophyBKG = Data.instance.SpriteGoalTrophyBKGCompleted;
            textBKG = Data.instance.SpriteGoalTextBKGCompleted;
            text = level.goalsList[trophiesCount];
            overrideTextColor = Const.COLOR_TEXT_GREEN_COMPLETED;
            completedGoalText = text.ToUpper();
            if (!level.isTutorial || trophiesCount == 2) {
                isCompletedTask = true;
            }
        }
        if (gameOverText) {
            overrideTextColor = Const.COLOR_RED;
        }
        // Picks the image variant: 0 locked, 1 new, 2 completed, 3 completed and current. Normal
        // levels count a row as completed when stars at level start or now exceed its index.
        // Survival counts all rows as completed once three tasks are done.
        int ind = 0;
        if (!level.isSurvival) {
            if (level.starsCollectedOnStartOfLevel > trophiesCount || level.starsCollected > trophiesCount) {
                ind = 2; //completed
                if (trophiesCount == level.tasksCompletedCount) {
                    ind = 3; //current
                }
            }
            else {
                ind = 0;
                if (trophiesCount == level.tasksCompletedCount) {
                    ind = 1; //new
                }
            }
        }
        else {
            if (level.tasksCompletedCount == 3) {
                ind = 2;
                if (trophiesCount == level.tasksCompletedCount) {
                    ind = 3; //current
                }
            }
            else {
                ind = 0;
                if (trophiesCount == level.tasksCompletedCount) {
                    ind = 1; //new
                }
            }
        }
        // Survival and tutorials share one image for rows 0 and 1; normal levels have separate
        // images. Row 2 is a crown in survival and the third trophy elsewhere, and row 3 is a
        // star.
        if (level.isSurvival) {
            if (trophiesCount == 0) {
                image = Data.instance.SpriteTrophyUITutorial[ind];
            }
            if (trophiesCount == 1) {
                image = Data.instance.SpriteTrophyUITutorial[ind];
            }
        }
        else if (!level.isTutorial) {
            if (trophiesCount == 0) {
                image = Data.instance.SpriteTrophyUI1[ind];
            }
            if (trophiesCount == 1) {
                image = Data.instance.SpriteTrophyUI2[ind];
            }
        }
        else {
            if (trophiesCount == 0) {
                image = Data.instance.SpriteTrophyUITutorial[ind];
            }
            if (trophiesCount == 1) {
                image = Data.instance.SpriteTrophyUITutorial[ind];
            }
        }
        if (trophiesCount == 2) {
            if (!level.isSurvival) {
                image = Data.instance.SpriteTrophyUI3[ind];
            }
            else {
                image = Data.instance.SpriteTrophyUICrown[ind];
            }
        }
        if (trophiesCount == 3) {
            image = Data.instance.SpriteTrophyUIStar[ind];
        }
        taskGroup.Construct(text, onClicked, trophyBKG, textBKG, image, overrideTextColor);
        // Rows are stacked at x 24 from groupY with 8 px spacing: row n sits at groupY + n *
        // (height + 8).
        taskGroup.x = 24;
        taskGroup.y = groupY + trophiesCount * (taskGroup.height + 8);
        lastGoalTextButton = taskGroup;
        // Rows must be created top to bottom, because the index advances here.
        trophiesCount += 1;

        return taskGroup;
    }
    /// <summary>
    /// Creates a plain ranking row inside tasksGroup, so it hides along with the task list.
    /// </summary>
    RankingTextButton createRankingsButton(string rank, string playerName, string score, Sprite textBKG, uint textColor)
    {
        RankingTextButton taskGroup = FlxNew.Create<RankingTextButton>();
        taskGroup.Construct(rank, playerName, score, textBKG, textColor);
        tasksGroup.add(taskGroup);
        return taskGroup;
    }

    /// <summary>
    /// Creates a left-aligned BlockyText with a filter and an outline. Its construction size scales
    /// with length: 16 characters or fewer give 36 * 1.52 ≈ 55, 54 or more give 36, and 35
    /// characters give 45. The size is then set to TEXT_SIZE.
    /// </summary>
    BlockyText createText(string text)
    {
        float glowEffect = 1.52f;

        glowEffect = scaleclamp(text.Length, 16, 54, 1.52f, 1);

        BlockyText t = FlxNew.CreateText<BlockyText>();
        t.Construct(0, 0, GOAL_TEXT_WIDTH, text, UMath.round(36 * glowEffect), "left", 16777215, string.Empty);
        t.alignment = "left";
        t.addFilter(2, 90, 0x000000, 1, 0, 0, 1, 0.149f);
        t.setBorderStyle(FlxText.OUTLINE, 0, 1.8f, 1);
        t.size = TEXT_SIZE;

        return t;
    }
    /// <summary>
    /// Per-frame order: honour the hide flag, run the state machine, count down spawning, handle a
    /// reset, update the children, then fit the bkg sprite to goalText.
    /// </summary>
    public override void update()
    {
        if (game != null && game.hideGoalText) {
            hideText();
        }
        updateAnimations();
        // Spawning turns on once more than 0.01 s has built up. The timer is never reset, so a
        // later enable switches spawning on the next frame.
        if (startSpawningTimerEnabled) {
            startSpawningTimer += timeElapsed;
            if (startSpawningTimer > 0.01f) {
                startSpawningTimerEnabled = false;
                level.isSpawningEnabled = true;
            }
        }
        // After a game reset, any key or mouse movement after 0.1 s clears the reset flag and
        // calls onCurrentTaskClicked.
        if (FlxState.wasGameReseted) {
            removeLogoTimer += timeElapsed;
            if (removeLogoTimer > 0.1f) {

                if (Input.anyKeyDown || FlxG.mouse.movedSinceLastFrame) {
                    FlxState.wasGameReseted = false;
                    onCurrentTaskClicked();
                }
            }

        }
        if (startsMovingWhenClicked) {
            life += timeElapsed;
        }

        base.update();
        // The bkg height follows the text plus 20 px: scaleY = (textHeight + 20) / bkg.height. For
        // example, 30 px of text on a 50 px sprite gives 1.0.
        float textHH = goalText.textHeight;

        if (growBackgroundAnimation == null) {
            bkg.scaleY = (textHH + 20) / bkg.height;
            bkgStartScaleY = bkg.scaleY;
        }
        bkg._y = goalText._y;
        // Once the move to the HUD starts, bkg width steps toward goalText's width at a rate of
        // 400 per second in scale units, and its x follows the text.
        if (startedMovingToHUD) {
            float targetBKGwidth = goalText.width / bkg.width;
            if (growBackgroundAnimation == null) {
                bkg.scaleX = PH.towardValue(bkg.scaleX, targetBKGwidth, 400 * timeElapsed);
            }
            bkg._x = goalText._x;
        }
    }
    float life;
    bool posSet;
    float bkgStartScaleY = 1;

    float hidingDelayTimer = 0;

    float removeLogoTimer = 0;
    bool interactionDisabled;
    bool startedMovingToCenter;
    float showNewTasksListDelayTimer;
    /// <summary>
    /// Dims the menu's black background while spawning is off, rising by 0.5 per second to at most
    /// 0.3, so about 0.6 s from clear. Once spawning is on it fades at 1 per second. Nothing is
    /// dimmed right after a reset.
    /// </summary>
    public override void draw()
    {
        if (game.menu.blackBKG != null && !FlxState.wasGameReseted) {
            if (!level.isSpawningEnabled) {
                game.menu.blackBKG.alpha += 0.5f * timeElapsed;
                if (game.menu.blackBKG.alpha > 0.3f) {
                    game.menu.blackBKG.alpha = 0.3f;
                }
            }
            else {
                // The alpha is lowered here without a floor.
                game.menu.blackBKG.alpha -= timeElapsed;
            }
        }

        base.draw();
    }

    float startSpawningTimer;
    bool startSpawningTimerEnabled;
    bool wasOverlapping;
    /// <summary>
    /// Plays the hover sound only on the frame the mouse starts overlapping goalText, by comparing
    /// with the previous frame's result.
    /// </summary>
    void playSFXOnHover()
    {
        bool isOverlapping = goalText.overlapsPoint(FlxG.mouse.getScreenPosition(null, null));
        if (wasOverlapping == false && isOverlapping) {
            SFX.ButtonHovers();
        }
        wasOverlapping = isOverlapping;
    }
}
