/// <summary>
/// Enemies of one layer, drawn from the top of the screen down, so a unit lower on the screen
/// stands in front of the ones behind it. Enemies add themselves to it when constructed, and it
/// runs their spawn countdown (updateEvenWhileNotSpawned) before their own update.
/// </summary>
public class FlxTypedGroupEnemyDrawingOrder : FlxTypedGroup<Enemy>
{
	public override void update()
	{
		for (int i = 0; i < members.Count; i++)
		{
			Enemy member = members[i];
			if (member != null && member.exists && member.active)
				member.updateEvenWhileNotSpawned();
		}
		base.update();
	}

	public override void draw()
	{
		// Insertion sort keeps equal units in their order, so they don't swap from frame to frame.
		for (int i = 1; i < members.Count; i++)
		{
			Enemy member = members[i];
			int j = i - 1;
			while (j >= 0 && isDrawnAfter(members[j], member))
			{
				members[j + 1] = members[j];
				j--;
			}
			members[j + 1] = member;
		}
		base.draw();
	}

	static bool isDrawnAfter(Enemy a, Enemy b)
	{
		if (a == null || b == null)
			return a == null && b != null;
		return a.y + a.height > b.y + b.height;
	}
}
