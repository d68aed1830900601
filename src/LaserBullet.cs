/*
 * A player laser beam measured from the player along its angle. Construct ties it to a weapon,
 * registers it as a player bullet and builds a 40×40 end marker. update sets damage and switches
 * spread and super modes from the player's ammo. After the base update it either plays a hit sound
 * or sprays sparks where the beam end meets a screen edge. onHit shortens and narrows the beam;
 * draw places the end marker, flickers alpha and regrows a shortened beam.
 */
using UnityEngine;
using System.Collections.Generic;
using BlendModes;
public class LaserBullet : PlayerBullet {
	public bool playHitSFX;
	protected FlxMover endDot;
	bool animationsAdded = false;
	protected float flickTimer;
	
	bool resetScale = true;
	
	public LaserBullet(): base(){
	
	}
	
	protected static float maxScaleSpread = 1.5f;
	public static int spawnEffectCounter = 0;
	
	public void Construct(Weapon weapon){
	
	Construct();
	this.weapon = weapon;
	
	isReducingDamageOverTime = true;
	damage = 30.0f;
	
	FlxBasic._pBullets.add(this);
	isLaser = true;
	
	endDot = FlxNew.Create<FlxMover>(false);
	endDot.Construct();
	endDot.makeRect(40, 40);
	}
	static protected Point line1V1 = new Point(0, 0, 0, 0);
	static protected Point line1V2 = new Point(0, 0, 0, 0);
	
	static protected Point line2V1 = new Point(0, 0, 0, 0);
	static protected Point line2V2 = new Point(0, 0, 0, 0);
	
	static protected Point intersection = new Point(0, 0, 0, 0);
	
	
	public void loadSprite(UnityEngine.Sprite[] gfx, int w, int h){
	
	scaleX = scaleY = 1;
	loadGraphic(gfx, true, false, w, h);
	
	// Animation "0" shows frame 1 and "1" shows frame 0; both are registered once per instance,
	// with "0" as the default.
	if (!animationsAdded) {
	animationsAdded = true;
	animation.add("0", new List<int>(new int[] {1}), 30, true);
	animation.add("1", new List<int>(new int[] {0}), 30, true);
	animation.play("0");
	}
	blend = BlendModes.BlendMode.LinearDodge;
	originX = 0;
	mask = null;
	maskScale = 1;
	isSuper = isSpread = false;
	}
	public override void reset(){
	;
	base.reset();
	scaleX = scaleY = 1;
	playHitSFX = false;
	isSuper = isSpread = false;
	mask = null;
	x = x;
	y = y;
	}
	
	public override void onHit(FlxSprite _object){
	
	// Clearing resetScale stops draw from snapping the beam back to full length this frame.
	resetScale = false;
	float distance = PH.distance(player.x, player.y, _object.x, _object.y);
	if (!isSuper) {
	// Beam length becomes the player-to-target distance, e.g. width 400 and a target 200 away give
	// scaleX 0.5. Spread beams then thin toward a sixth of full height as they shorten; normal
	// beams thin toward two thirds below scaleX 0.24.
	scaleX = distance / width;
	if (scaleX < 0.005f) {
		scaleX = 0.005f;
	}
	if (isSpread) {
		scaleY = 1;
		scaleY = scaleclamp(scaleX, 0, 1, scaleY / 6, scaleY);
	} else {
		scaleY = 1;
		scaleY = scaleclamp(scaleX, 0, 0.24f, 2.0f*scaleY/3.0f, scaleY);
	}
	}
	
	if (createEffectOnHit) {
	playHitSFX = true;
	spawnHitEffects(_object);
	}
	}
	protected void spawnHitEffects(FlxSprite _object){
	LaserHitEffect newSpark;
	// Only every third hit spawns a spark; the counter is static, so all laser bullets share it.
	spawnEffectCounter++;
	if (spawnEffectCounter % 3 != 0) {
	return;
	}
	newSpark = (LaserHitEffect)game.laserSparksEffects.recycleFromThis(0);
	if (!newSpark._constructed) {
	newSpark.Construct();
	}
	
	newSpark.reset();
	newSpark.ini (this, _object);
	}
	protected void spreadLaser(){
	
	if (player.spreadAmmo > 0) {
	isSpread = true;
	} else {
	isSpread = false;
	}
	}
	protected void superLaser(){
	
	if (player.superAmmo > 0) {
	isSuper = true;
	if (animation.name == "0") {
	animation.play("1");
	}
	} else {
	isSuper = false;
	if (animation.name == "1") {
	animation.play("0");
	}
	}
	}
	public override void draw(){
	
	weapon.draw();
	if (isSuper) {
	scaleY = 1.5f;
	}
	
	// The end marker sits at the beam tip. If the tip is off screen, it is pulled back by the
	// distance keepInStage moved it, then stepped 4 units at a time toward the player until it is
	// within 20 units of the screen.
	endDot.x = player.x + PH.lengthdir_x(width * scaleX, angle);
	endDot.y = player.y + PH.lengthdir_y(width * scaleX, angle);
	if (!endDot.simpleOnScreen(false, 20)) {
	float oldEndDotX = endDot.x;
	float oldEndDotY = endDot.y;
	endDot.keepInStage();
	float distanceFromEnd = PH.distance (oldEndDotX, oldEndDotY, endDot.x, endDot.y);
	endDot.x = player.x + PH.lengthdir_x(width * scaleX - distanceFromEnd, angle);
	endDot.y = player.y + PH.lengthdir_y(width * scaleX - distanceFromEnd, angle);
	while (!endDot.simpleOnScreen(false, 20)) {
	distanceFromEnd += 4;
	endDot.x = player.x + PH.lengthdir_x(width * scaleX - distanceFromEnd, angle);
	endDot.y = player.y + PH.lengthdir_y(width * scaleX - distanceFromEnd, angle);
	}
	}
	
	// Alpha flips between 1 and 0.5 every 0.05 s to make the beam flicker.
	flickTimer += timeElapsed;
	float maxFlickTime = 0.05f;
	if (flickTimer >= maxFlickTime) {
	flickTimer -= maxFlickTime;
	if (equal (alpha, 1, 0.0001f)) {
	alpha = 0.5f;
	} else {
	alpha = 1;
	}
	}
	
	// A shortened beam regrows by one scale unit per second, but a non-super beam that was not hit
	// this frame is snapped to full size instead.
	if (scaleX < 1) {
	scaleX += timeElapsed;
	if (scaleX > 1) {
	scaleX = 1;
	}
	}
		
	if (scaleY < 1) {
	scaleY += timeElapsed;
	if (scaleY > 1) {
	scaleY = 1;
	}
	}
	if (!isSuper && resetScale) {
	scaleX = 1;
	scaleY = 1;
	}
	x = x;
	y = y;
	base.draw();				
	// Re-armed so that the next frame's onHit must clear it again.
	resetScale = true;
	}
	public override void update(){
		
		// Damage is reset every frame: 20 normally, 16 while super.
		damage = 20;
		if (isSuper) {
			damage = 16;
		}
		
		alwaysCollides = true;
		
		spreadLaser();
		superLaser();
		
		base.update();
		if (playHitSFX) {
		playHitSFX = false;
		
		if (player.superAmmo <= 0) {
		SFX.PlayerLaserBulletHit();
		} else {
		SFX.PlayerSuperLaserBulletHit();
		}
		} else if (weapon.weaponLevel == 2 || ((player.superAmmo > 0) && weapon.weaponLevel > 0)) {
		for (int i = 0; i < game.edges.Count; i++) {
		FlxMover edge = (FlxMover)game.edges[i];
		if (edge.overlaps(endDot)) {
		LaserHitEffect newSpark = (LaserHitEffect)game.laserSparksEffects.recycleFromThis(0);
		if (!newSpark._constructed) {
			newSpark.Construct();
		}
		
		newSpark.reset();
		newSpark.x = endDot.x;
		newSpark.y = endDot.y;
		newSpark.angle = angle - 45 + UMath.random() * 90;
		newSpark.setVelocity(250, 180 + newSpark.angle - 45 + UMath.random() * 90);
		newSpark.motion_add(50, UMath.random() * 360);
		if (player.spreadAmmo > 0) {
		newSpark.scaleY = newSpark.scaleX = 1.25f;
		} else {
		newSpark.scaleY = newSpark.scaleX = scaleclamp(scaleY, 2, 10, 1.25f, 3);
		}
		if (newSpark.getDirection() > angle) {
		newSpark.angularVelocity = 300;
		} else {
		newSpark.angularVelocity = -300;
		}
		if (player.superAmmo > 0) {
		newSpark.animation.play("1");
		} else {
		newSpark.animation.play("0");
		}
		// Final spark size is 80% of the chosen scale, e.g. 1.25 becomes 1.0.
		newSpark.scaleX *= 0.8f;
		newSpark.scaleY = newSpark.scaleX;
		}
		}
		}
		}
	/// <summary>
	/// Draws a line through each sprite's left-edge and right-edge midpoints and writes it as y =
	/// A·x + B. It then solves A1·x + B1 = A2·x + B2 for the crossing point. The result lives in a
	/// shared static point, so the next call overwrites it.
	/// </summary>
	protected Point getIntersectionOfTwoObjects(FlxSprite object1, FlxSprite object2){
	;
	line1V1 = object1.getPointBetweenPoints(object1.getTopLeftPoint(), object1.getBottomLeftPoint());
	line1V2 = object1.getPointBetweenPoints(object1.getTopRightPoint(), object1.getBottomRightPoint());
	
	line2V1 = object2.getPointBetweenPoints(object2.getTopLeftPoint(), object2.getBottomLeftPoint());
	line2V2 = object2.getPointBetweenPoints(object2.getTopRightPoint(), object2.getBottomRightPoint());
	
	// Get A,B of first line - points : ps1 to ps2
	float A1 = (line1V2.y - line1V1.y) / (line1V2.x - line1V1.x);
	float B1 = line1V1.y - (A1 * line1V1.x);
	
	// Get A,B of second line - points : ps3 to ps4
	float A2 = (line2V2.y - line2V1.y) / (line2V2.x - line2V1.x);
	float B2 = line2V1.y - (A2 * line2V1.x);
	
	// Get intersection point
	intersection.x = (B2 - B1) / (A1 - A2);
	intersection.y = intersection.x * A1 + B1;
	
	return intersection;
	}
	/// <summary>
	/// The passed position is changed in place: it is shifted by the parent's origin offset from
	/// its centre. The laser is then placed at the offset's length from it, rotated by dir plus the
	/// offset's own angle; e.g. offset (10, 0) and dir 90 give a point 10 units along 90 degrees.
	/// </summary>
	public override void setPositionRelativeToParent(Point position, float dir, Point posOffset, FlxSprite parent){
	
	this.parent = null;
	this.parent = parent;
	position.x -= parent.width / 2 - parent.originX;
	position.y -= parent.height / 2 - parent.originY;
	
	float radius = UMath.sqrt(UMath.pow(posOffset.x, 2) + UMath.pow(posOffset.y, 2));
	float posAngle = 360 * UMath.atan2(posOffset.y, posOffset.x) / (2*UMath.PI);
	
	x = position.x + radius * UMath.cos(2*UMath.PI*(dir + posAngle)/360);
	y = position.y + radius * UMath.sin(2 * UMath.PI * (dir + posAngle) / 360.0f);
	
	}
	}
