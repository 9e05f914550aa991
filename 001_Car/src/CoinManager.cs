using UnityEngine;

/// <summary>
/// The player's coins, saved in PlayerPrefs.
/// </summary>
public class CoinManager : MonoBehaviour
{
    public void AddCoins(int coins)
    {
        PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins", 0) + coins);
    }
}
