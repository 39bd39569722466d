/*
 * Destroys the object once it goes off screen at or below FollowerCamera.clearPosition.
 */
using UnityEngine;

public class ClearObject : MonoBehaviour
{
	void OnBecameInvisible ()
	{
		if (gameObject.activeSelf)
		{
			if (transform.position.y <= FollowerCamera.clearPosition)
				Destroy (gameObject);
		}
	}
}
