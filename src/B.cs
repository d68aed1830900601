/// <summary>
/// Runs A's construction first, then logs its own fixed debug message.
/// </summary>
public class B : A
{
	public void Construct()
	{
		base.Construct();
		
		UnityEngine.Debug.Log("BVBBBBBBBBBBBBBBBBBBBBBBBBBBBBBBBBBBBBBBBBBBBBBBBBBBBBBBBBBBBBBBB");
	}
}
