/// <summary>
/// Sets the constructed flag and then logs a fixed debug message to the Unity console.
/// </summary>
public class A
{
	public bool _constructed = false;
	
	public void Construct()
	{
		_constructed = true;
		
		UnityEngine.Debug.Log("Aaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaa");
	}
}
