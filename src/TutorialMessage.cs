/*
 * Builds a tutorial caption from a translucent backing box, a black frame 2 units larger on each
 * side, and centred text, grouped so they update together, then types the message in one character
 * at a time. Construct must run before update, since it creates the text and stores the message;
 * the full message sizes the box before the text is cleared for typing.
 */
using UnityEngine;
using Flixel;

public class TutorialMessage : FlxGroup {

	private GameText text;
	public FlxSprite descriptionBKG;
	protected FlxSprite descriptionBKGFrame;

	private float typeTimer = 0;
	/// <summary>
	/// Characters still to be typed; once empty, update stops adding text.
	/// </summary>
	private string targetText = "";

	public TutorialMessage():base() {}

	public void Construct(string s) {
		
		Construct();
		
		text = (GameText)FlxNew.CreateText<GameText>();
		text.Construct(0, 0f, FlxG.height, s, 18, "center", 0xFFCF17);
		
		targetText = s;
		
		if(TXT.currentLanguageTextsList == TXT.germanLanguageTextsList ||
		   TXT.currentLanguageTextsList == TXT.russianLanguageTextsList ||
		   TXT.currentLanguageTextsList == TXT.spanishLanguageTextsList){
			text.size += 2;
		}
		
		descriptionBKG = FlxNew.Create<FlxSprite>();
		descriptionBKG.Construct(2f, 10f,null, false);
		descriptionBKG.loadGraphic(Data.instance.SpriteDot261A14);
		descriptionBKG.checkOnScreen = false;
		
		descriptionBKGFrame = FlxNew.Create<FlxSprite>();
		descriptionBKGFrame.Construct(0f,0f,null,false);
		descriptionBKGFrame.loadGraphic(Data.instance.SpriteDotBlack);
		descriptionBKGFrame.checkOnScreen = false;
		// A zero origin makes scaling grow from the top-left corner, so x and y stay the box's
		// corner.
		descriptionBKGFrame.originX = descriptionBKGFrame.originY = descriptionBKG.originX = descriptionBKG.originY = 0;
		
		add(descriptionBKGFrame);
		add(descriptionBKG);
		add(text);
		
		// Measured while the text still holds the whole message; it is cleared at the end of
		// Construct.
		float height = text.textHeight;
		descriptionBKG.scaleX = FlxG.height + 40;
		descriptionBKG.scaleY = height;
		
		descriptionBKG.x = FlxG.center - (descriptionBKG.width * descriptionBKG.scaleX) * 0.5f;
		
		descriptionBKGFrame.x = descriptionBKG.x - 2f;
		descriptionBKGFrame.y = descriptionBKG.y - 2f;
		descriptionBKGFrame.scaleX = descriptionBKG.scaleX + 4;
		descriptionBKGFrame.scaleY = descriptionBKG.scaleY + 4;
		
		float border = 12;
		text.width = descriptionBKG.scaleX - border*2;
		text.y = descriptionBKG.y + descriptionBKG.scaleY*0.5f - height*0.5f;
		text.x = border;
		text.width = FlxG.height - border*2;
		descriptionBKG.alpha = descriptionBKGFrame.alpha = 0.6f;
		
		text.shakesOpposite = descriptionBKG.shakesOpposite = descriptionBKGFrame.shakesOpposite = false;
		
		text.text = string.Empty;
		
	}
	
	public override void update(){
		base.update();
		
		if(targetText.Length > 0){
			typeTimer += timeElapsed;
			
			if(typeTimer > 0.05f){
				// Subtracting rather than resetting keeps leftover time, so a long frame lets the
				// next frames catch up, one character per update.
				typeTimer -= 0.05f;
				
				char c = targetText.charAt(0);
				text.text += c;
				
				if(targetText.Length > 0){
					targetText = targetText.Substring(1);
				}
			}
		}
	}
}
