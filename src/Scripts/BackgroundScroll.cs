/*
 * While the target moves, scrolls this texture in the target's direction of travel at a fixed rate
 * of velocity per second.
 */
using UnityEngine;

public class BackgroundScroll : MonoBehaviour
{
	public Transform target;

	Vector3 previousPosition;

	public float velocity = 0.01f;
	Vector2 offset = Vector2.zero;
	Vector2 animationRate = Vector2.zero;

	void Start ()
	{
		previousPosition = target.position;
	}

	void LateUpdate ()
	{
		if (target.position != previousPosition)
		{
			// Normalizing means distance doesn't matter: a move of (3,4,0) gives (0.6,0.8).
			// Assigning to the Vector2 drops z.
			animationRate = (target.position - previousPosition).normalized;
			offset += (animationRate * Time.deltaTime * velocity);
			renderer.material.SetTextureOffset ("_MainTex", offset);

			previousPosition = target.position;
		}
	}
}
