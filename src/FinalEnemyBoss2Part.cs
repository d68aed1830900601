/// <summary>
/// A cell of the final boss. It behaves as EnemyBoss2Part; the family is kept apart so that
/// FinalEnemyBoss2's formation holds only its own cells and its own pools.
/// </summary>
public class FinalEnemyBoss2Part : EnemyBoss2Part
{
}
