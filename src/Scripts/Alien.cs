/*
 * Each frame, compares the alien's x position with its value from the previous frame to set the
 * animator's FaceLeft or FaceRight flag. On contact with the player, the height of the player's
 * feet decides the outcome: either the alien dies and the player bounces, or the player dies
 * unless a helmet or a mega jump protects them.
 */
using UnityEngine;

public class Alien : MonoBehaviour
{
	int facingLeftState = Animator.StringToHash ("Base Layer.Face Left");
	int facingRightState = Animator.StringToHash ("Base Layer.Face Right");

	Animator animator;
	LinearMovement linearMovement;

	float previousX;

	float killOffset = 0.05f;

	public AudioClip deadClip;

	void Start ()
	{
		animator = GetComponent<Animator> ();
		linearMovement = GetComponent<LinearMovement> ();
	}

	void LateUpdate ()
	{
		CheckDirection ();

		AnimatorStateInfo cur = animator.GetCurrentAnimatorStateInfo (0);

		// Once the animator is in a facing state, that bool is cleared, so a flag set by
		// CheckDirection stays on only until the transition happens.
		if (cur.nameHash == facingLeftState)
			animator.SetBool ("FaceLeft", false);
		else if (cur.nameHash == facingRightState)
			animator.SetBool ("FaceRight", false);
	}

	public void FaceLeft ()
	{
		animator.SetBool ("FaceLeft", true);
	}

	public void FaceRight ()
	{
		animator.SetBool ("FaceRight", true);
	}

	void CheckDirection ()
	{
		// When x is unchanged, such as standing still, this counts as facing left.
		if (linearMovement.cachedTransform.position.x > previousX)
			FaceRight ();
		else
			FaceLeft ();

		previousX = linearMovement.cachedTransform.position.x;
	}

	void OnCollisionEnter (Collision col)
	{
		if (col.gameObject.tag == "Player")
		{
			PlayerController player = col.gameObject.GetComponent<PlayerController> ();

			// The player's bottom is the centre y minus halfHeight. With the alien at y 2, the
			// feet must be at 2.05 or higher to count as a stomp.
			if (player.cachedTransform.position.y - player.halfHeight >= transform.position.y + killOffset)
			{
				KillAlien ();

				// Jump
				if (ItemManager.enemyJump)
					player.MegaJump ();
				else
					player.Jump ();
			}
			else
			{
				// Kill Player
				if (ItemManager.helmet)
				{
					KillAlien ();
					// Each alien absorbed this way costs the helmet one energy.
					player.cachedTransform.Find (Helmet.helmetName).GetComponent<Helmet> ().energy--;
				}
				else if (player.isMegaJumping)
				{
					KillAlien ();
				}
				else
					player.Kill ();
			}
		}
	}

	void KillAlien ()
	{
		// The body is flipped upside down and handed to gravity, so it falls away with collisions
		// off.
		animator.enabled = false;
		collider.enabled = false;
		linearMovement.cachedTransform.eulerAngles = new Vector3 (0, 0, 180);
		linearMovement.enabled = false;
		rigidbody.useGravity = true;
		rigidbody.isKinematic = false;

		AudioSource.PlayClipAtPoint (deadClip, linearMovement.cachedTransform.position);
	}
}
