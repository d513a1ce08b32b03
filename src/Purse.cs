/*
 * Holds the coin count and shows it in a text element as "n coins". Give always adds. Spend
 * subtracts only when there are enough coins; otherwise it logs an error and leaves both the count
 * and the label unchanged.
 */
using UnityEngine.UI;
using UnityEngine;

[System.Serializable]
public class Purse
{
    [SerializeField] private Text coinUi;
    [SerializeField] private int coins = 10;

    public int Coins => coins;

    public void Give(int amount)
    {
        coins += amount;
        UpdateUi();
    }
    public void Spend(int amount)
    {
        Debug.Log(coins + " " + amount);
        if (coins >= amount)
        {
            coins -= amount;
        }
        else
        {
            Debug.LogError("Dont have that cash " + amount);
            return;
        }
        UpdateUi();
    }
    /// <summary>
    /// The label changes only here, and Give and Spend call it. Until one of these runs, the
    /// starting amount is not shown.
    /// </summary>
    public void UpdateUi()
    {
        coinUi.text = coins.ToString() + " coins";
    }

}
