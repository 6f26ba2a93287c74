/*
 * Holds the coin balance in PlayerPrefs under COINS, 0 when unset; addToCurrency and
 * removeFromCurrency both go through the private setter, so each change is saved and then
 * announced.
 */
using UnityEngine;

/// <summary>
/// The coin wallet, kept in PlayerPrefs; every change is announced through onCurrencyUpdate.
/// </summary>
public class CurrencyManager : MonoBehaviour
{
	public delegate void CurrencyUpdate ();
	public static event CurrencyUpdate onCurrencyUpdate;

	public int multiPlayerCurrencyReward = 20;
	public int singlePlayerCurrencyReward = 10;
	public int watchAdCurrencyReward = 25;
	public int singlePlayerRevivalBasePrice = 50;
	public int coinsToEnergyRate = 100;

	public int getCurrentCurrency {
		get { return PlayerPrefs.GetInt ("COINS", 0); }
		private set {
			PlayerPrefs.SetInt ("COINS", value);
			// An event with no subscribers is null, so invoking it unchecked would throw.
			if (onCurrencyUpdate != null)
				onCurrencyUpdate ();
		}
	}

	public void addToCurrency (int amount)
	{
		getCurrentCurrency += amount;
	}

	public void removeFromCurrency (int amount)
	{
		getCurrentCurrency -= amount;
	}
}
