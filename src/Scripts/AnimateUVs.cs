/*
 * Scrolls the main texture offset by uvAnimationRate units per second, and keeps accumulating the
 * offset even while the renderer is hidden.
 */
using UnityEngine;

public class AnimateUVs : MonoBehaviour
{
	Renderer cachedRenderer;

	public Vector2 uvAnimationRate = new Vector2 (0.0f, -0.1f);
	Vector2 uvOffset = Vector2.zero;

	void Start ()
	{
		cachedRenderer = renderer;
	}

	void Update ()
	{
		uvOffset += (uvAnimationRate * Time.deltaTime);
		if (cachedRenderer.enabled)
		{
			cachedRenderer.material.SetTextureOffset ("_MainTex", uvOffset);
		}
	}
}
