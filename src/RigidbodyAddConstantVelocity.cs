/*
 * Sets the attached Rigidbody2D's velocity to 2000 units per second to the right on every physics
 * step.
 */
using UnityEngine;

public class RigidbodyAddConstantVelocity : MonoBehaviour
{
	private Rigidbody2D thisRigid;

	private void Start()
	{
		thisRigid = GetComponent<Rigidbody2D>();
	}

	private void Update()
	{
	}

	private void FixedUpdate()
	{
		thisRigid.velocity = new Vector3(2000f, 0f, 0f);
	}
}
