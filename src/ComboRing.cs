using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the static amount as the ring fill; set ComboRing.amount from anywhere, and it is reset to
/// 0 on Start.
/// </summary>
public class ComboRing : MonoBehaviour 
{
	[HideInInspector]
	private Image ring;
	
	public static float amount = 0;

	// Use this for initialization
	void Start () 
	{
		// Needs a child named "Ring Active" with an Image; Update throws if it is missing.
		ring = transform.FindChild("Ring Active").GetComponent<Image>();
		amount = 0;
	}
	
	// Update is called once per frame
	void Update () 
	{
		ring.fillAmount = amount;
		
	}
}
