/*
 * Plays the award-unlocking sequence as a phase machine that setPhase advances, first from the
 * constructor and then on every update() call. A small box grows at the given screen point and
 * flies to mid-screen. The tween's end callback leads to an AwardClaimBox, whose isActivated flag
 * is polled. Once it is set, a reveal window is built for a chopper skin, an upgrade or a mission.
 * That window's completion callback leads to the last step, which finishes either at once or after
 * the inventory animation.
 */
using Flixel;
using DG.Tweening;
public class LevelButtonAnimationGotAward : LevelButtonAnimation
{	
	/// <summary>
	/// onFinished calls this without a null check, so the constructor needs a non-null action.
	/// </summary>
	System.Action onAwardUnlockingProcessFinished;
	Award award;
	int chopperIndex;
	FlxGroup awardLayer;
	AWARD_UNLOCKING_PHASE phase;
	FlxSprite smallAwardBox;
	DG.Tweening.Sequence smallAwardBoxSequence;
	float startX;
	float startY;
	LevelButtonGroupMission missionData;
	FlxSprite awardSprite;
	AwardGroupUpgradeReceived awardReceivingAnimationGroup;
	AwardClaimBox awardClaimBox;
	/// <summary>
	/// No button goes to the base; startX and startY give the position instead, and the setPhase
	/// call here starts the box tween at once.
	/// </summary>
	public LevelButtonAnimationGotAward(Award award, System.Action onAwardUnlockingProcessFinished, FlxGroup awardLayer, float startX, float startY):base(null)
	{
		this.award = award;
		this.onAwardUnlockingProcessFinished = onAwardUnlockingProcessFinished;
		this.awardLayer = awardLayer;
		this.startX = startX;
		this.startY = startY;
		phase = AWARD_UNLOCKING_PHASE.BOX_STARTED_FLYING_FROM_ICON;
		setPhase();
	}
	/// <summary>
	/// The checks are separate ifs, not else-ifs, so one call can pass through several phases:
	/// confirming the claim and building the reveal window happen in the same call. Phases waiting
	/// on a tween or window callback match no check and leave phase as it is.
	/// </summary>
	void setPhase()
	{
		if(phase == AWARD_UNLOCKING_PHASE.BOX_STARTED_FLYING_FROM_ICON)
		{
			// Moved on before the tween starts, so later calls skip this block while the box
			// flies.
			phase = AWARD_UNLOCKING_PHASE.BOX_FLYING_TO_ICON;

			smallAwardBox = FlxNew.Create<FlxSprite>().Construct(0, 0);
			smallAwardBox.loadGraphic(Data.instance.SpriteLSCardAwardIcon);

			awardLayer.add(smallAwardBox);
			smallAwardBox._x = startX;
			smallAwardBox._y = startY;
			smallAwardBox.scaleY = smallAwardBox.scaleX = 0.1f;
			smallAwardBox.scrollFactorY = smallAwardBox.scrollFactorX = 0;
			SFX.SmallAwardBoxAppearsOnTheProgressBar();
			SFX.AwardBoxFlyingToCenterOfScreen();
			float awardFlyTargetX = FlxG.center;
			float awardFlyTargetY = FlxG.center - 100;
			float awardFlyScaleDurationMultiplier = 0.86f;

			smallAwardBoxSequence = DOTween.Sequence();
			// Scales from the value that makes the box 152 by 16 pixels down to 0.3 over 0.6 s;
			// for a 76-pixel-wide graphic, scaleX starts at 152/76 = 2.
			smallAwardBoxSequence.Append(DOTween.To((float newX) => { smallAwardBox.scaleX = newX; }, 152f/smallAwardBox.width, 0.3f, 0.6f).SetEase(Ease.OutElastic));
			smallAwardBoxSequence.Join(DOTween.To((float newX) => { smallAwardBox.scaleY = newX; }, 16f/smallAwardBox.height, 0.3f, 0.6f).SetEase(Ease.OutElastic));
			
			// The move takes 0.6 × 0.86 = 0.516 s, and the scale tweens joined with it take 0.34 ×
			// 0.86 ≈ 0.29 s, so the box reaches full size before it arrives.
			smallAwardBoxSequence.Append(DOTween.To((float newX) => { smallAwardBox._x = newX; }, startX, awardFlyTargetX, 0.6f*awardFlyScaleDurationMultiplier).SetEase(Ease.InOutQuad));
			smallAwardBoxSequence.Join(DOTween.To((float newX) => { smallAwardBox._y = newX; }, startY, awardFlyTargetY, 0.6f*awardFlyScaleDurationMultiplier).SetEase(Ease.InOutQuad));
			
			smallAwardBoxSequence.Join(DOTween.To((float newX) => { smallAwardBox.scaleX = newX; }, 0.3f, 1f, 0.34f*awardFlyScaleDurationMultiplier).SetEase(Ease.InOutQuad));
			smallAwardBoxSequence.Join(DOTween.To((float newX) => { smallAwardBox.scaleY = newX; }, 0.3f, 1f, 0.34f*awardFlyScaleDurationMultiplier).SetEase(Ease.InOutQuad));
			smallAwardBoxSequence.AppendCallback(onSmallAwardBoxReachedDestination);

			smallAwardBoxSequence.Play();
		}
		if(phase == AWARD_UNLOCKING_PHASE.CREATE_CLAIM_BOX)
		{
			awardClaimBox = FlxNew.Create<AwardClaimBox>();
			awardClaimBox.Construct();
			awardLayer.add(awardClaimBox);
			phase = AWARD_UNLOCKING_PHASE.WAITING_CLAIM_BOX_CONFIRMATION;
			SFX.AwardBoxClaimButtonAppears();
		}
		if(phase == AWARD_UNLOCKING_PHASE.WAITING_CLAIM_BOX_CONFIRMATION && awardClaimBox.isActivated)
		{
			phase = AWARD_UNLOCKING_PHASE.CLAIM_BOX_CONFIRMED;
			SFX.AwardBoxClaimButtonClicked();
		}
		if(phase == AWARD_UNLOCKING_PHASE.CLAIM_BOX_CONFIRMED)
		{
			if(award.awardType == AWARD_TYPE.CHOPPER_SKINS)
			{
				// The saved index picks the chopper pack to show and is stored one higher: a saved
				// 2 shows SpriteChopperPacks[2] and saves 3.
				chopperIndex = SaveData.instance.read<int>(SaveData.CHOPPER_SKIN_UNLOCK_INDEX);
				awardReceivingAnimationGroup = FlxNew.Create<AwardGroupUpgradeReceived>();
				awardReceivingAnimationGroup.Construct(onAwardUpgradeReceivedComplete, "", "", Data.instance.SpriteChopperPacks[chopperIndex], TXT.Get(TXT.HUD_NEW_CHOPPERS_UNLOCKED), FlxG.width, 100);
				chopperIndex++;
				SaveData.instance.save<int>(SaveData.CHOPPER_SKIN_UNLOCK_INDEX, chopperIndex); 
				award.onFinishedUnlockingAward();
			}
			else if(award.awardType == AWARD_TYPE.MAIN_UPGRADE ||
				award.awardType == AWARD_TYPE.OPTIONAL_UPGRADE ||
				award.awardType == AWARD_TYPE.MAIN_UPGRADE_SPECIFIED_ALLY_TELEPORTER
				|| award.awardType == AWARD_TYPE.MAIN_UPGRADE_SPECIFIED_POISON_GAS_CLEANER)
			{
				award.onFinishedUnlockingAward();
				HelicopterData upgradeData = LevelSelectionScreen.instance.getNextUpgradeToUnlock(award.awardType);
				awardReceivingAnimationGroup = FlxNew.Create<AwardGroupUpgradeReceived>();
				awardReceivingAnimationGroup.Construct(onAwardUpgradeReceivedComplete, TXT.Get(upgradeData.nameTextKey).ToUpper(), TXT.Get(upgradeData.descriptionTextKey).ToUpper(), upgradeData.upgradeImage, TXT.Get(TXT.HUD_NEW_UPGRADE_UNLOCKED), FlxG.width, 100);
			}
			else
			{
				// Mission reveals use half the screen width and 50, where the other award types
				// use full width and 100.
				missionData = LevelSelectionScreen.instance.getNextMissionToUnlock(award);
				LevelButtonGroupMission missionButton = FlxNew.Create<LevelButtonGroupMission>();
				missionButton.Construct(FlxG.center - 150, missionData.totalData, true);
				awardReceivingAnimationGroup = FlxNew.Create<AwardGroupUpgradeReceived>();
				awardReceivingAnimationGroup.Construct(onAwardUpgradeReceivedComplete, TXT.Get(missionData.data.levelNameKey).ToUpper(), "", missionButton, TXT.Get(TXT.HUD_NEW_MISSION_UNLOCKED), FlxG.width * 0.5f, 50);
			}
			awardLayer.add(awardReceivingAnimationGroup);
			awardReceivingAnimationGroup.autoOrdering = false;
			awardReceivingAnimationGroup.z  = -7000;
			// Stays here until onAwardUpgradeReceivedComplete sets AWARD_WIND0W_CONFIRMED.
			phase = AWARD_UNLOCKING_PHASE.WAITING_AWARD_WINDOW_TO_FINISH;
		}
		if(phase == AWARD_UNLOCKING_PHASE.AWARD_WIND0W_CONFIRMED)
		{
			// Set first so this block runs once; for upgrades the phase then waits here for
			// onInventoryAnimationComplete.
			phase = AWARD_UNLOCKING_PHASE.AWARD_TRANSITION_INTO_SLOT;
			awardSprite = awardReceivingAnimationGroup.upgradeSprite;
			if(award.awardType == AWARD_TYPE.MAIN_UPGRADE ||award.awardType == AWARD_TYPE.OPTIONAL_UPGRADE ||	award.awardType == AWARD_TYPE.MAIN_UPGRADE_SPECIFIED_ALLY_TELEPORTER
				|| award.awardType == AWARD_TYPE.MAIN_UPGRADE_SPECIFIED_POISON_GAS_CLEANER)
			{
				LevelSelectionScreen.instance.inventory.onNewUpgradeAward(awardSprite, award.awardType, onInventoryAnimationComplete);
			}
			else if(award.awardType == AWARD_TYPE.CHOPPER_SKINS)
			{
				onFinished();
				phase = AWARD_UNLOCKING_PHASE.AWARD_TRANSITION_COMPLETE;
			}
			else
			{
				// Unlocks the mission that was picked in the CLAIM_BOX_CONFIRMED step; missionData
				// is only set on that path.
				onAwardMissionReceivedComplete();
				award.onFinishedUnlockingAward();
			}
		}
	}
	/// <summary>
	/// Sets CREATE_CLAIM_BOX, which the next setPhase call turns into the claim box.
	/// </summary>
	void onSmallAwardBoxReachedDestination()
	{
		phase = AWARD_UNLOCKING_PHASE.CREATE_CLAIM_BOX;
		smallAwardBox.exists = false;
		SFX.AwardBoxReachedCenterOfScreen();
	}
	
	void onAwardUpgradeReceivedComplete()
	{
		phase = AWARD_UNLOCKING_PHASE.AWARD_WIND0W_CONFIRMED;
	}
	
	void onAwardMissionReceivedComplete()
	{
		onFinished();
		phase = AWARD_UNLOCKING_PHASE.AWARD_TRANSITION_COMPLETE;
		missionData.unlockMissionByAward();
	}
	
	void onInventoryAnimationComplete()
	{
		onFinished();
		phase = AWARD_UNLOCKING_PHASE.AWARD_TRANSITION_COMPLETE;
	}
	/// <summary>
	/// Any delay argument is ignored; the base always gets zero.
	/// </summary>
	public override void play (float transitionTimeScale = 1, float delay = 0)
	{
		base.play(transitionTimeScale, 0);
	}
	
	/// <summary>
	/// Reached through onAwardMissionReceivedComplete for missions, straight from setPhase for
	/// chopper skins, and through onInventoryAnimationComplete for upgrades.
	/// </summary>
	public override void onFinished ()
	{
		base.onFinished();
		isFinished = true;
		award.onFinishedUnlockingAward();
		onAwardUnlockingProcessFinished();
		LevelSelectionScreen.updateStatsText = true;
	}
	
	/// <summary>
	/// Must be called each frame while the award runs, because everything after the box tween
	/// advances only through these polls.
	/// </summary>
	public void update()
	{
		setPhase();
	}
}
