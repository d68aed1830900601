/*
 * Moves an assigned FlxMover with four configurable keys at speed units per second, scaled by the
 * mover's timeElapsed. Nothing moves until Construct or the inspector sets the target.
 */
using UnityEngine;

public class MoveWASD : MonoBehaviour
{
	public FlxMover _object;

	public KeyCode leftKey = KeyCode.LeftArrow;

	public KeyCode rightKey = KeyCode.RightArrow;

	public KeyCode upKey = KeyCode.UpArrow;

	public KeyCode downKey = KeyCode.DownArrow;

	/// <summary>
	/// Units per second applied on each axis whose key is held.
	/// </summary>
	public float speed = 200f;

	public void Construct(FlxMover _object)
	{
		this._object = _object;
	}

	private void Start()
	{
	}

	private void Update()
	{
		if (_object != null)
		{
			if (Input.GetKey(leftKey))
			{
				_object.x -= speed * _object.timeElapsed;
			}
			if (Input.GetKey(rightKey))
			{
				_object.x += speed * _object.timeElapsed;
			}
			if (Input.GetKey(upKey))
			{
				_object.y -= speed * _object.timeElapsed;
			}
			if (Input.GetKey(downKey))
			{
				_object.y += speed * _object.timeElapsed;
			}
		}
	}
}
