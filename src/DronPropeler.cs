/// <summary>
/// Rotor drawn on a player drone, pooled in Game.dronPropelers. No drone here spawns it.
/// </summary>
public class DronPropeler : FlxSprite
{
}
