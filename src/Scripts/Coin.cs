/*
 * When the player touches the coin, adds 1 to this run's coins, or 2 with doubleCoins, plays a
 * sound and removes the coin.
 */
using UnityEngine;

public class Coin : MonoBehaviour
{
	public AudioClip coinGetSound;

	void OnTriggerEnter (Collider col)
	{
		if (col.gameObject.tag == "Player")
		{
			int coinValue = ItemManager.doubleCoins ? 2 : 1;
			CoinManager.currentPlayCoins += coinValue;
			AudioSource.PlayClipAtPoint (coinGetSound, transform.position);
			Destroy (gameObject);
		}
	}
}
