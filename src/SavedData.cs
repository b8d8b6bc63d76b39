/*
 * The player's persistent values, serialized as JSON by GameData.
 */
using UnityEngine;
using System.Collections.Generic;

public class SavedData
{

    public int coin;
    public int bestScore;
    public int charIndex;
    public int totalScore;
    public int showAd_Count;
    public List<int> useableCharIndexArr;

    /// <summary>
    /// New players start with 100 coins, with character 0 unlocked and selected. totalScore and
    /// showAd_Count stay 0.
    /// </summary>
    public SavedData()
    {
        this.coin = 100;
        this.bestScore = 0;
        this.charIndex = 0;
        this.useableCharIndexArr = new List<int>();
        this.useableCharIndexArr.Add(0);
    }
}
