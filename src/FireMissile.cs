/*
 * A homing player missile that is recycled from a pool. Construct ties it to a weapon, loads the
 * missile and both trail graphics and registers it as a player bullet; reset restores launch speed
 * and clears the target. Each update derives seek range and allowed cone from weapon level and
 * super state, accelerates toward 800, then steers. Normal missiles steer toward the nearest
 * qualifying enemy, super missiles toward the mouse pointer. On hit it spawns a gas cloud and
 * explosion effects, plays a sound and kills itself.
 */
using UnityEngine;
using System.Collections.Generic;
using BlendModes;
public class FireMissile : PlayerBullet {
	public FlxSprite trail;
	public FlxSprite superTrail;
	protected float trailOffsetY;
	public float realStartAngle;
	protected float trailOffsetX = -30;
	protected float turningSpeed;
	protected FlxSprite target;
	protected float findTargetEnemyTimer;
	protected float minTargetDistance;
	protected float maxFollowAngleDiff;
	public float spreadAngle;
	protected int targetCount;
	protected float takeNewPositionTimer;
	
	protected List<List<float>> oldPositions;
	
	public FireMissile(): base(){
	
	}
	protected static int g = 0;
	protected static Point pos = new Point(0,0,0,0);
	protected static Point off = new Point(-10,0,0,0);
	public void Construct(Weapon weapon){
	
	Construct();
	this.weapon = weapon;
	loadGraphic(Data.instance.SpritePlayerMissileSingle, false, false, 0, 0);
	
	damage = 0.01f;
	
	speed = 400;
	
	maskScale = 1.25f;
	mask = new Polygon(this, null, maskScale, true, 0);
	
	// Trail sprites survive recycling; they are built only on the first Construct.
	if (trail == null) {
	trail = FlxNew.Create<FlxSprite>(false);
	trail.Construct(0, 0, null, false);
	
	trail.loadGraphic(Data.instance.SpritePlayerMissileTrail, false, false, 0, 0);
	}
	
	if (superTrail == null) {
	superTrail = FlxNew.Create<FlxSprite>(false);
	superTrail.Construct(0, 0, null, false);
	
	superTrail.loadGraphic(Data.instance.SpritePlayerSuperMissileTrail, false, false, 0, 0);
	}
	
	// Vertical offset that centres the trail on the missile body.
	trailOffsetY = height / 2 - trail.height / 2;
	
	FlxBasic._pBullets.add(this);
	tag = Tags.MISSILE;
	}
	public static void addTrailAnims(){
	
	}
	public override void reset(){
	;
	base.reset();
	speed = 300;
	turningSpeed = 100;
	target = null;
	findTargetEnemyTimer = 0.11f;
	// Parks the trail off screen until draw next positions it.
	trail.x = -1000;
	trail.y = -1000;
	targetCount = 0;
	}
	protected void explode(bool moveToScreen = false){
	
	createExplosionEffect(moveToScreen);
	createExplosionSound();
	}
	public override void kill(){
	
	base.kill();
	}
	public override void onHit(FlxSprite _object){
	
	// Spawns one fire gas at the impact point and three explosion effects scattered up to 5 units
	// around it; explode then adds three more at the exact point.
	for (int i = 0; i < 1; i++) {
	FireGas fgas = (FireGas)game.fireGases.recycleFromThis(0);
	if (!fgas._constructed) {
	fgas.Construct();
	}
	
	fgas.reset();
	fgas.x = x;
	fgas.y = y;
	}
	for (int i = 0; i < 3; i++) {
	ExplosionEffect ef = (ExplosionEffect)game.explosionEffects.recycleFromThis(0);
	if (!ef._constructed) {
	ef.Construct();
	}
	
	ef.reset();
	ef.x = x + randomRange(5, -5);
	ef.y = y + randomRange(5, -5);
	}
	explode();
	kill();
	}
	public override void killOffscreen(int dist = 0){
	;
	// The passed margin is overridden, so the missile is killed as soon as it leaves the screen.
	dist = 0;
	if (!onScreen(null, dist)) {
	kill();
	}
	}
	protected void createExplosionEffect(bool moveToScreen = false){
	
	for (int i = 0; i < 3; i++) {
	ExplosionEffect ef = (ExplosionEffect)game.explosionEffects.recycleFromThis(0);
	if (!ef._constructed) {
	ef.Construct ();
	}
	
	ef.reset ();
	ef.x = x;
	ef.y = y;
	if (moveToScreen) {
	ef.moveToScreenAtSameAngle(60, 4);
	}
	ef.setAnimation(0);
	
	ef.limitVelocity(100);
	}
	}
	protected void createExplosionSound(){
	
	SoundManager.playSound(SFX.explosionSounds[0], 0.4f, 0);
	
	}
	protected void findTargetEnemy(){
	
	findTargetEnemyTimer += timeElapsed;
	
	// Subtracting 0.1 instead of zeroing keeps leftover time, so scans run about every 0.1 s
	// without drifting.
	if (findTargetEnemyTimer > 0.1f) {
	findTargetEnemyTimer -= 0.1f;
	target = null;
	Enemy choosenEnemy = null;
	for (int i = 0; i < game.enemies.members.Count; i++) {
	Enemy enemy = (Enemy)game.enemies.members[i];
	// Candidates must exist, be spawned, be mortal, not be tagged as a nuke target and be within
	// 20 units of the screen.
	if (enemy != null && enemy.exists && enemy.spawned && !enemy.immortal && enemy.tag != "NUKE TARGET" && enemy.onScreen(null, 20)) {
	
	// An enemy replaces the current choice only if it is no farther away, lies within
	// minTargetDistance, and its direction falls inside the cone around both the current heading
	// and the launch angle.
	if (choosenEnemy == null || distanceTo(enemy.x, enemy.y) <= distanceTo(choosenEnemy.x, choosenEnemy.y)) {
	float angleToEnemy = angleTowards(enemy.x, enemy.y);
	if (distanceTo(enemy.x, enemy.y) < minTargetDistance && PH.isAngleInZone(angle, angleToEnemy, maxFollowAngleDiff) && PH.isAngleInZone(angleToEnemy, realStartAngle, maxFollowAngleDiff)) {
	choosenEnemy = enemy;
				
				}		
			}
			}
		}
		if (choosenEnemy != null) {
			target = choosenEnemy;
		} else {
			target = null;
		}
		// targetCount counts scans that found a target. update stops scanning after the first
		// success, except at weapon level 2.
		if (target != null) {
			targetCount++;
		}
	}
	
	
	}
	protected void followEnemy(){
	
	if (target != null && target.exists) {
	if (distanceTo(target.x, target.y) < minTargetDistance) {
	float angleToEnemy = angleTowards(target.x, target.y);
	if (PH.isAngleInZone(angle, angleToEnemy, maxFollowAngleDiff) && PH.isAngleInZone(angleToEnemy, realStartAngle, maxFollowAngleDiff)) {
	// Steering force grows with weapon level, e.g. 3500 per second at level 0 and 4100 at level 2,
	// and the sprite turns to the new heading.
	motion_add((3500 + weapon.weaponLevel * 300) * timeElapsed, angleTowards(target.x, target.y));
	angle = getDirection();
	}
	}
	}
	
	}
	protected void followMouse(){
	
	float angleToMouse = angleTowards(FlxG.mouse.x, FlxG.mouse.y);
	if (PH.isAngleInZone(angle, angleToMouse, maxFollowAngleDiff) && PH.isAngleInZone(angleToMouse, realStartAngle, maxFollowAngleDiff)) {
	// Mouse steering is stronger than enemy steering: 5500 plus 1100 per weapon level.
	motion_add((5500 + weapon.weaponLevel * 1100) * timeElapsed, angleTowards(FlxG.mouse.x, FlxG.mouse.y));
	angle = getDirection();
	}
	
	}
	public override void update(){
	;
	// Example: at weapon level 1 a normal missile seeks within 400 units and a 95 degree zone,
	// while a super one seeks within 900 units and 125 degrees.
	minTargetDistance = 300 + weapon.weaponLevel * 100;
	if (isSuper) {
	minTargetDistance += 500;
	}
	maxFollowAngleDiff = 80 + 15 * weapon.weaponLevel;
	if (isSuper) {
	maxFollowAngleDiff += 30;
	}
	angle = direction = getDirection();
	base.update();
	// Speed rises 2400 per second from the reset value of 300 and caps at 800 after about 0.2 s.
	// setVelocity rebuilds velocity along the current angle, so the previous frame's steering
	// carries over only as a change of angle.
	speed += 2400 * timeElapsed;
	if (speed > 800) {
	speed = 800;
	}
	setVelocity(speed, angle);
	direction = getDirection();
	if (target != null && !target.exists) {
	target = null;
	}
	if (targetCount < 1 || weapon.weaponLevel == 2) {
	findTargetEnemy();
	}
	
	if (!isSuper) {
	followEnemy();
	} else {
	followMouse();
	}
	}
	public override void draw(){
	
	// The trail is attached from the missile's position using the static offset (-10, 0) and drawn
	// before the missile, so it lies underneath; the super trail is used while the player has
	// super ammo.
	pos.setTo(x, y, 0, 0);
	if (player.superAmmo <= 0) {
	trail.attachPositionTo(pos, angle, off, this);
	trail.angle = angle;
	trail.update();
	trail.draw();
	} else {
	superTrail.attachPositionTo(pos, angle, off, this);
	superTrail.angle = angle;
	superTrail.update();
	superTrail.draw();
	}
	base.draw();
	}
	
	/// <summary>
	/// Records the sprite's x, y and angle every 0.016 s times precision. It redraws the sprite at
	/// each stored pose, lowering alpha by reduceAlpha per step and shrinking scale by its
	/// fraction, and stops once a scale reaches zero or alpha is exactly zero. The sprite's own
	/// values are restored afterwards.
	/// </summary>
	protected void drawBlurTrail(FlxSprite sprite, int precision = 1, float startAlpha = 0.6f, float reduceScaleX = 0, float reduceScaleY = 0, float reduceAlpha = 0.1f, BlendModes.BlendMode blur = BlendModes.BlendMode.Normal){
	
	takeNewPositionTimer -= timeElapsed;
	
	if (takeNewPositionTimer < 0) {
	takeNewPositionTimer += 0.016f * precision;
	// Popping before unshifting keeps the history length fixed, so the history only rotates.
	oldPositions.pop();
	List<List<float>> positions = oldPositions;
	List<float> d;
	{
	d = new List<float>();
	d.Add(sprite.x);
	d.Add(sprite.y);
	d.Add(sprite.angle);
	}
	positions.unshift(d);
	}
	
	float tmpScaleX = sprite.scaleX;
	float tmpScaleY = sprite.scaleY;
	float tmpAlpha = sprite.alpha;
	float tmpAngle = sprite.angle;
	float tmpX = sprite.x;
	float tmpY = sprite.y;
	for (int i = 0; i < oldPositions.Count; i++) {
	List<float> partSprite = oldPositions[i];
	if (partSprite.Count == 3) {
	sprite.x = partSprite[0];
	sprite.y = partSprite[1];
	sprite.angle = partSprite[2];
	sprite.alpha = startAlpha - (i+1)*reduceAlpha;
	sprite.scaleX = sprite.scaleX - reduceScaleX * sprite.scaleX;
	sprite.scaleY = sprite.scaleY - reduceScaleY * sprite.scaleX;
	if (sprite.scaleX < 0) { sprite.scaleX = 0; }
	if (sprite.scaleY < 0) { sprite.scaleY = 0; }
	if (sprite.scaleX == 0 || sprite.scaleY == 0 || sprite.alpha == 0) {
	break;
	}
	sprite.draw();
	}
	}
	sprite.scaleX = tmpScaleX;
	sprite.scaleY = tmpScaleY;
	sprite.alpha = tmpAlpha;
	sprite.angle = tmpAngle;
	sprite.x = tmpX;
	sprite.y = tmpY;
	}
	}
