/*
 * Drives the player: while its vertical speed is exactly zero it stands, loses sideways speed and
 * jumps on a tap; in the air, the phone's tilt sets its sideways speed. Bumpers call MegaJump, and
 * falling below the camera's clear line calls Kill, which reports game over to the GameManager.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
	public Transform cachedTransform;
	public Rigidbody cachedRigidbody;
	public float halfHeight;
	public bool isMegaJumping;

	public float jumpSpeed = 8;
	public float megaJumpSpeed = 11;
	public float powerfulSpringSpeed = 14;
	public float tiltSpeed = 4;

	void Start ()
	{
		cachedTransform = transform;
		cachedRigidbody = rigidbody;
		halfHeight = collider.bounds.extents.y;

		// The last game's clear position stays until the camera's first LateUpdate
		FollowerCamera.clearPosition = float.MinValue;
	}

	void Update ()
	{
		Vector3 velocity = cachedRigidbody.velocity;
		if (velocity.y == 0)
		{
			// Standing
			velocity.x = 0;
			cachedRigidbody.velocity = velocity;
			if (Input.GetMouseButtonDown (0))
				Jump ();
		}
		else
		{
			velocity.x = Input.acceleration.x * tiltSpeed;
			cachedRigidbody.velocity = velocity;
			if (velocity.y < 0)
				isMegaJumping = false;
		}

		if (cachedTransform.position.y < FollowerCamera.clearPosition)
			Kill ();
	}

	public void Jump ()
	{
		SetVerticalSpeed (jumpSpeed);
	}

	public void MegaJump ()
	{
		isMegaJumping = true;
		SetVerticalSpeed (ItemManager.powerfulSpring ? powerfulSpringSpeed : megaJumpSpeed);
	}

	void SetVerticalSpeed (float speed)
	{
		Vector3 velocity = cachedRigidbody.velocity;
		velocity.y = speed;
		cachedRigidbody.velocity = velocity;
	}

	public void Kill ()
	{
		// Disabling first makes Kill run only once, even though Timer calls it every frame once
		// oxygen is zero.
		if (enabled)
		{
			enabled = false;
			GameObject.FindWithTag ("GameController").GetComponent<GameManager> ().GameOver ();
		}
	}
}
