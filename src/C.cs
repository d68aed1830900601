/// <summary>
/// Runs B's and so A's construction first, so the three debug messages appear in A, B, C order.
/// </summary>
public class C : B
{
	public void Construct()
	{
		base.Construct();
		
		UnityEngine.Debug.Log("CCCCCCCCCCCCCCCCCCCCCCCCCCCCCCCCCCCCCCCCCCCCCCCCCCCCCCCCCCCCCCCCCCCCCCC");
	}
}
