using UnityEngine;

/// <summary>
/// Keeps each power-up's upgrade level (0 to 5) in PlayerPrefs. A purchase takes the price the shop
/// computed off COINS, raises the level and adds the price to NinthMissionCoin, the coins-spent
/// count that mission 9 reads. At level 5 nothing changes; below it, without enough coins, only
/// the not-enough-coins panel opens.
/// </summary>
public class VirtualStoreScript : MonoBehaviour {

	const int MaxLevel = 5;
	public GameObject NotEnoughCoinsHud;

	public int GetMagnetTimeLevel() { return PlayerPrefs.GetInt("MagnetLevel"); }
	public int GetShieldTimeLevel() { return PlayerPrefs.GetInt("ShieldLevel"); }
	public int GetSprintTimeLevel() { return PlayerPrefs.GetInt("SprintLevel"); }
	public int GetCoinDoubleTimeLevel() { return PlayerPrefs.GetInt("CoinDoubleLevel"); }
	public int GetScoreMultiplierTimeLevel() { return PlayerPrefs.GetInt("ScoreMultiplierLevel"); }

	public void DeductCoinsMagnet(int price) { Buy("MagnetLevel", price); }
	public void DeductCoinsShield(int price) { Buy("ShieldLevel", price); }
	public void DeductCoinsSprint(int price) { Buy("SprintLevel", price); }
	public void DeductCoinDoubler(int price) { Buy("CoinDoubleLevel", price); }
	public void DeductCoinsScoreMultiplier(int price) { Buy("ScoreMultiplierLevel", price); }

	void Buy(string levelKey, int price)
	{
		int coins = PlayerPrefs.GetInt("COINS");
		int level = PlayerPrefs.GetInt(levelKey);
		if (level >= MaxLevel)
			return;
		if (coins < price)
		{
			NotEnoughCoinsHud.SetActive(true);
			return;
		}
		PlayerPrefs.SetInt("COINS", coins - price);
		PlayerPrefs.SetInt(levelKey, level + 1);
		PlayerPrefs.SetInt("NinthMissionCoin", PlayerPrefs.GetInt("NinthMissionCoin") + price);
	}
}
