/*
 * Keeps the coin balance in PlayerPrefs under Coins, stored with 434 added and subtracted on every
 * load; each change reloads, saves, then refreshes coinsText.
 */
using UnityEngine;
using UnityEngine.UI;

public class Coins : MonoBehaviour
{
	private void Start()
	{
		if (!PlayerPrefs.HasKey("Coins"))
		{
			// The first run seeds the balance with startCoins, so 5000 by default.
			PlayerPrefs.SetInt("Coins", this.startCoins + 434);
		}
		this.coinsText.text = this.LoadCoins().ToString();
	}

	public void AddCoins(int amount)
	{
		this.coins = this.LoadCoins();
		this.coins += amount;
		this.SaveCoins(this.coins);
		Debug.Log("AddCoins  " + amount);
		this.coinsText.text = this.LoadCoins().ToString();
	}

	public void AwayCoins(int amount)
	{
		this.coins = this.LoadCoins();
		this.coins -= amount;
		this.SaveCoins(this.coins);
		this.coinsText.text = this.LoadCoins().ToString();
	}

	private int LoadCoins()
	{
		return PlayerPrefs.GetInt("Coins") - 434;
	}

	private void SaveCoins(int x)
	{
		PlayerPrefs.SetInt("Coins", x + 434);
	}

	public bool AbundanceCoins(int amount)
	{
		// True when the balance covers amount: a balance of 100 with an amount of 100 gives true.
		return this.LoadCoins() - amount >= 0;
	}

	public Text coinsText;

	private int coins;

	public int startCoins = 5000;
}
