using UnityEngine;

/// <summary>
/// Has no behaviour; attaching it does nothing each frame.
/// </summary>
public class VideoTexturePlayOnClick : MonoBehaviour {

	// Update is called once per frame
	void Update () 
	{
	}
}
