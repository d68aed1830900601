/*
 * Moves the FlxMover on the same GameObject 600 units per second with the arrow keys, scaled by
 * that mover's own timeElapsed. Start must find the component before Update runs.
 */
using UnityEngine;

public class BasicMoveWithInput : MonoBehaviour
{
	private FlxMover obj;

	private void Start()
	{
		obj = base.gameObject.GetComponent<FlxMover>();
	}

	private void Update()
	{
		if (Input.GetKey(KeyCode.LeftArrow))
		{
			obj.x -= 600f * obj.timeElapsed;
		}
		if (Input.GetKey(KeyCode.RightArrow))
		{
			obj.x += 600f * obj.timeElapsed;
		}
		if (Input.GetKey(KeyCode.UpArrow))
		{
			obj.y -= 600f * obj.timeElapsed;
		}
		if (Input.GetKey(KeyCode.DownArrow))
		{
			obj.y += 600f * obj.timeElapsed;
		}
	}
}
