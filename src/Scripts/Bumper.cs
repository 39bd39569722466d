/*
 * Remembers the player while they are inside its trigger. When they are falling or at rest with
 * their feet above the bumper's top less jumpOffset, it plays its Active animation and mega jumps
 * them.
 */
using UnityEngine;

public class Bumper : MonoBehaviour
{
	private PlayerController player;
	/// <summary>
	/// This is never reset, so each bumper fires once.
	/// </summary>
	bool activated;
	float jumpOffset = 0.1f;

	void OnTriggerEnter (Collider col)
	{
		if (col.gameObject.tag == "Player")
		{
			player = col.gameObject.GetComponent<PlayerController> ();
		}
	}

	void OnTriggerExit (Collider col)
	{
		if (col.gameObject.tag == "Player")
		{
			player = null;
		}
	}

	void Update ()
	{
		if (player != null && !activated)
		{
			if (player.cachedRigidbody.velocity.y <= 0)
			{
				if (player.cachedTransform.position.y - player.halfHeight > transform.position.y - jumpOffset)
				{
					activated = true;
					GetComponent<Animator> ().SetTrigger ("Active");
					player.MegaJump ();
				}
			}
		}
	}
}
