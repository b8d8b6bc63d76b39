/*
 * Checks that the profile saved under saveGameData loads back, and that an edited save is thrown
 * away for a new profile with default values.
 */
using UnityEngine;
using Xunit;

public class SaveTests
{
    [Fact]
    public void SavedProfileLoadsBackAndTamperedSaveStartsAfresh()
    {
        Play.Start();
        GameData data = GameData.instance;
        data.addCoin(50);
        data.bestScore = 42;
        data.AddUseableChar(2);
        data.loadGameData();
        Assert.Equal(150, data.coin);
        Assert.Equal(42, data.bestScore);
        Assert.True(data.CheckUseableChar(2));

        string saved = PlayerPrefs.GetString("saveGameData");
        // The save holds the profile as escaped JSON, so the search text includes backslash-quote
        // pairs. Changing coin from 150 to 99999 must make the load reset.
        PlayerPrefs.SetString("saveGameData", saved.Replace("\\\"coin\\\":150", "\\\"coin\\\":99999"));
        data.loadGameData();
        Assert.Equal(100, data.coin);
        Assert.Equal(0, data.bestScore);
        Assert.Equal(new[] { 0 }, data.userData.useableCharIndexArr);
    }
}
