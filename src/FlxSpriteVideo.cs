/*
 * A sprite that carries a VFXVideo. Construct starts it with its object scaled to the screen
 * width. Each update moves the video to the sprite, advances it by timeElapsed, and plays it again
 * once totalElapsed exceeds 3.
 */
using UnityEngine;

public class FlxSpriteVideo : FlxSprite
{
	public VFXVideo video;

	public FlxSpriteVideo ()
	{
	
	}

	public void Construct()
	{
		Construct(0, 0);

		loadGraphic(Data.instance.SpriteFireGas);

		name = "flxspritevideo";

		video = new VFXVideo(transform.position);
		video.play();


		video.videoGameObject.name = "vfxvideo";
		video.videoGameObject.transform.localScale = new Vector3 (Screen.width, Screen.width, 1);
		video.videoGameObject.transform.localPosition = Vector3.zero;
		video.videoGameObject.transform.localEulerAngles = Vector3.zero;





}

	public override void update()
{
	base.update();

		video.videoGameObject.transform.position = transform.position;

		
		video.update(timeElapsed);
		
		if (video.totalElapsed > 3)
		{
			video.play();
		}
	}
}
