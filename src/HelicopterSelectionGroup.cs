/*
 * Lets the player cycle chopper skins with left and right arrow buttons placed around a preview
 * sprite. Each preview frame gets its own single-frame animation named by its index, so showing a
 * skin means playing its index as a string. Every arrow press saves the new index under
 * SaveData.CHOPPER_SKIN_INDEX and plays it at once.
 */
using System.Collections.Generic;
using Flixel;
using UnityEngine;


public class HelicopterSelectionGroup : FlxGroup
{
	private Button leftArrow;
	private Button rightArrow;

	private FlxSprite helicopterPrevieWSprite;
	private int currentIndex;

	public void Construct(float _x, float _y)
	{
		base.Construct();
		// Fills SpritePlayerChoppersPreviews, which the lines below read.
		Data.instance.setChopperPreviews();

		scrollFactorX = scrollFactorY = 0;

		helicopterPrevieWSprite = FlxNew.Create<FlxSprite>();
		helicopterPrevieWSprite.Construct(0, 0);
		helicopterPrevieWSprite.loadGraphic(Data.instance.SpritePlayerChoppersPreviews.ToArray(), true);

		for(int i = 0; i < Data.instance.SpritePlayerChoppersPreviews.Count; i++)
		{
			helicopterPrevieWSprite.animation.add(""+i, new List<int>{i}, 30, true);	
		}


		add(helicopterPrevieWSprite);
		helicopterPrevieWSprite.scaleX = helicopterPrevieWSprite.scaleY = 1.5f;

		// The saved index is played as stored, without a range check.
		currentIndex = saveData.read<int>(SaveData.CHOPPER_SKIN_INDEX);
		helicopterPrevieWSprite.animation.play(""+currentIndex);

		helicopterPrevieWSprite._x = _x;
		helicopterPrevieWSprite._y = _y;

		leftArrow = FlxNew.Create<Button>();
		leftArrow.Construct(0, 0, Data.instance.SpriteHelicopterSelectArrowLeft, scrollItemsLeft);
		add(leftArrow);

		rightArrow = FlxNew.Create<Button>();
		rightArrow.Construct(0, 0, Data.instance.SpriteHelicopterSelectArrowRight, scrollItemsRight);
		add(rightArrow);

		// Each arrow sits 18 units outside the preview's edge.
		leftArrow.x = helicopterPrevieWSprite.x - leftArrow.width - 2 - 16;
		rightArrow.x = helicopterPrevieWSprite.x + helicopterPrevieWSprite.width + 2 + 16;

		leftArrow._y = helicopterPrevieWSprite._y;
		rightArrow._y = helicopterPrevieWSprite._y;

	}

	void scrollItemsLeft()
	{
		currentIndex--;

		if(currentIndex < 0)
		{
			// Wraps to the last selectable skin, at four skins per unlock step; an unlock index of
			// 1 allows skins 0 to 7, so wrapping lands on 7.
			currentIndex = (UpgradesInventoryList.currentChopperUnlockIndex + 1) * 4 - 1;
		}

		setHelicopter();
	}

	void scrollItemsRight()
	{
		
		currentIndex++;

		// Past the last selectable skin, the index wraps back to 0.
		if(currentIndex > (UpgradesInventoryList.currentChopperUnlockIndex + 1) * 4 - 1)
		{
			currentIndex = 0;
		}

		setHelicopter();
	}

	void setHelicopter()
	{
		saveData.save(SaveData.CHOPPER_SKIN_INDEX, currentIndex);
		helicopterPrevieWSprite.animation.play(""+currentIndex);
	}


	public override void update()
	{
		base.update();
	}

}
