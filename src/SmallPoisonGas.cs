/// <summary>
/// Smaller poison cloud, pooled in Game.smallPoisonGases. Nothing here spawns it.
/// </summary>
public class SmallPoisonGas : GasPoison
{
}
