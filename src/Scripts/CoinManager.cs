/*
 * Awake loads the saved total and zeroes the run count. SaveCoins stores only coins, never
 * currentPlayCoins.
 */
using UnityEngine;

public class CoinManager : MonoBehaviour
{
	const string coinsKey = "Coins";

	public static int coins;
	public static int currentPlayCoins;

	void Awake ()
	{
		coins = PlayerPrefs.GetInt (coinsKey, 0);
		currentPlayCoins = 0;
	}

	public static void SaveCoins ()
	{
		PlayerPrefs.SetInt (coinsKey, coins);
	}
}
