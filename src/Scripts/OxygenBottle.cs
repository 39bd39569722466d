/*
 * When an object tagged "Player" enters its trigger, the bottle refills the Timer on the
 * GameController object, plays its sound at its position and destroys itself.
 */
using UnityEngine;

public class OxygenBottle : MonoBehaviour
{
	public AudioClip oxygenGetSound;

	void OnTriggerEnter (Collider col)
	{
		if (col.gameObject.tag == "Player")
		{
			GameObject.FindWithTag ("GameController").GetComponent<Timer> ().AddBottle ();
			AudioSource.PlayClipAtPoint (oxygenGetSound, transform.position);
			Destroy (gameObject);
		}
	}
}
