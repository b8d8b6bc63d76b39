/*
 * Plays the game end to end through the test host: splash and title, pads and time bar, results,
 * buying and choosing characters, Escape on each screen, language switching, and sound. Shown
 * reads the button list of Play.Show, Effects empties the list of played effects, and Music names
 * the playing background clip. Some tests restart on the same data folder to check what was saved.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests
{
    static bool Shown(string button)
    {
        // Takes the first line starting "buttons: " in Play.Show and splits what follows its
        // 9-character prefix on ", ".
        string line = Play.Show().Split(Environment.NewLine).First(l => l.StartsWith("buttons: "));
        return line.Substring(9).Split(", ").Contains(button);
    }

    static string[] Effects()
    {
        // Returns the effects played since the last call and empties the list, so each check sees
        // only new sounds.
        string[] played = SoundManager.instance.effect.played.ToArray();
        SoundManager.instance.effect.played.Clear();
        return played;
    }

    /// <summary>
    /// The name of the background clip now playing, or "none".
    /// </summary>
    static string Music()
    {
        AudioSource bgm = SoundManager.instance.BGM;
        return bgm.isPlaying ? bgm.clip.name : "none";
    }

    [Fact]
    public void SplashFadesBothLogosThenTitleShowsNewProfile()
    {
        Play.Start("Loader");
        UITexture logo = Play.Find<UITexture>("logo");
        // At 1.5 s the first logo is half faded, at 4.5 s the second one is, and by 6.5 s the Main
        // scene has loaded with a new profile.
        Play.Wait(1.5f);
        Assert.Equal("logo_0", logo.mainTexture.name);
        Assert.InRange(logo.alpha, 0.4f, 0.6f);
        Play.Wait(3f);
        Assert.Equal("logo_1", logo.mainTexture.name);
        Assert.InRange(logo.alpha, 0.4f, 0.6f);
        Assert.Equal("Loader", Engine.loadedScene);
        Play.Wait(2f);
        Assert.Equal("Main", Engine.loadedScene);
        string show = Play.Show();
        Assert.Contains("coinLabel: \"100\"", show);
        Assert.Contains("charName: \"Bear\"", show);
        Assert.True(Shown("startBtn"));
    }

    [Fact]
    public void PadsEatMatchingBlocksAndMissOrEmptyTimeBarEndsRunFromLevel2()
    {
        Play.Start();
        Play.Click("startBtn");
        // A run opens with a left block and then a right block, with the time bar half full.
        Assert.Equal(GameManager.BLOCK_VALUE.LEFT, Play.Front(0).blockValue);
        Assert.Equal(GameManager.BLOCK_VALUE.RIGHT, Play.Front(1).blockValue);
        UIProgressBar bar = Play.Find<UIProgressBar>("timeBar");
        Assert.Equal(0.5f, bar.value, 3);

        Play.Tap("leftPad");
        Assert.Equal("1", Play.Text("gameScore"));
        Assert.True(bar.value > 0.5f);
        // The left pad on the right block scores nothing, but the tutorial doesn't end the run.
        Play.Tap("leftPad");
        Assert.Equal("1", Play.Text("gameScore"));
        Assert.Equal(UIManager.STATE.PLAY_GAME, UIManager.instance.curState);

        // The ten tutorial blocks hold two DOUBLEs, all eaten here.
        Play.Eat(9);
        // After the tenth block a miss ends the run.
        Play.Miss();
        Assert.Equal(UIManager.STATE.RESULT, UIManager.instance.curState);

        // Waits 1.1 s after the run ends, then Escapes to the title before starting again.
        Play.Wait(1.1f);
        Play.Key("Escape");
        Play.Click("startBtn");
        Play.Eat(10);
        float full = bar.value;
        Play.Wait(1f);
        Assert.True(bar.value < full);
        Assert.Equal(UIManager.STATE.PLAY_GAME, UIManager.instance.curState);
        // The wait assumes the bar drains 0.035 of its range per second; a full value of 0.7, for
        // example, gives 20 s.
        Play.Wait(full * 100f / 3.5f);
        Assert.Equal(UIManager.STATE.RESULT, UIManager.instance.curState);
    }

    [Fact]
    public void LoneTapOnDoubleBlockEndsRunWhenItsTenthOfASecondRunsOut()
    {
        Play.Start();
        Play.Click("startBtn");
        Play.Eat(10);
        // On a double block a lone left press still leaves the run going after 0.05 s and ends it
        // after 0.15 s in all.
        Play.Front().SetBlock(GameManager.BLOCK_VALUE.DOUBLE);
        Play.Command("press", "leftPad");
        Play.Wait(0.05f);
        Assert.Equal(UIManager.STATE.PLAY_GAME, UIManager.instance.curState);
        Play.Wait(0.1f);
        Assert.Equal(UIManager.STATE.RESULT, UIManager.instance.curState);
    }

    [Fact]
    public void GameOverShowsSavedResultsThenRestartBeginsTutorial()
    {
        Play.Start();
        Play.Click("startBtn");
        Play.Eat(10);
        // SetBlock(true) makes the next block pay a coin, which gives getCoin 1 and coinLabel 101
        // below.
        Play.Front().SetBlock(true);
        Play.Eat(1);
        Play.Miss();
        // Results aren't shown at once. They come after 1 s, and the restart button only after
        // another second.
        Assert.False(Play.Find<UI_GameOverPanel>().isShow);
        Play.Wait(1f);
        string show = Play.Show();
        Assert.Contains("currentScore: \"11\"", show);
        Assert.Contains("bestScore: \"11\"", show);
        Assert.Contains("getCoin: \"1\"", show);
        Assert.Contains("coinLabel: \"101\"", show);
        Assert.False(Shown("restartBtn"));
        Play.Wait(1f);
        Play.Click("restartBtn");
        // A restart begins the tutorial again from a score of 0.
        Assert.Equal(UIManager.STATE.PLAY_GAME, UIManager.instance.curState);
        Assert.True(Shown("leftPad"));
        Assert.Equal(GameManager.BLOCK_VALUE.LEFT, Play.Front(0).blockValue);
        Assert.Equal(GameManager.BLOCK_VALUE.RIGHT, Play.Front(1).blockValue);
        Assert.Equal("0", Play.Text("gameScore"));

        // Restarting on the same folder must keep coins and best score.
        Play.Restart();
        Assert.Contains("coinLabel: \"101\"", Play.Show());
        Assert.Equal(11, GameData.instance.bestScore);
    }

    [Fact]
    public void CharacterSelectBrowsesBuysAndSelectsSaved()
    {
        Play.Start();
        Play.Click("charSelectBtn");
        // Previous from Bear wraps round to the last character, whose name has a line break.
        Play.Click("prevBtn");
        Assert.Equal("Hungry\nPig", Play.Text("charName"));
        Play.Click("nextBtn");
        Assert.Equal("Bear", Play.Text("charName"));
        Play.Click("nextBtn");
        Assert.Equal("Rabbit", Play.Text("charName"));
        Assert.True(Shown("buyBtn"));
        Assert.Equal("500", Play.Text("charPrice"));

        // 100 coins are short of 500, so OK on the message opens the coin shop.
        Play.Click("buyBtn");
        Assert.Equal(LocalizationManager.instance.getText("NOT_ENOUGH_COIN"), Play.Text("messageLabel"));
        Play.Click("okBtn");
        Assert.True(Play.Find<UI_CoinShopPanel>().isShow);
        Play.Click("closeBtn");

        // Leaving on a character not owned, then reopening: the saved one, with its select button.
        Play.Key("Escape");
        Play.Click("charSelectBtn");
        Assert.Equal("Bear", Play.Text("charName"));
        Assert.True(Shown("selectBtn"));
        Assert.False(Shown("buyBtn"));

        // 100 + 900 = 1000 coins; buying Rabbit leaves 500 and owns index 1.
        GameData.instance.addCoin(900);
        Play.Click("nextBtn");
        Play.Click("buyBtn");
        Assert.Equal(500, GameData.instance.coin);
        Assert.True(GameData.instance.CheckUseableChar(1));
        Assert.Contains("coinLabel: \"500\"", Play.Show());
        // Select goes back to the title with Rabbit, which is also kept across a restart.
        Play.Click("selectBtn");
        Assert.Equal(UIManager.STATE.TITLE, UIManager.instance.curState);
        Assert.Equal("Rabbit", Play.Text("charName"));
        Play.Restart();
        Assert.Equal("Rabbit", Play.Text("charName"));
        Assert.Contains("coinLabel: \"500\"", Play.Show());
    }

    [Fact]
    public void EscapeClosesPopupThenShopThenGoesToTitleThenAsksToQuit()
    {
        Play.Start();
        Play.Click("startBtn");
        Play.Eat(10);
        Play.Miss();
        // Escape within the second before the results: the results must not come up over the title.
        Play.Key("Escape");
        Assert.Equal(UIManager.STATE.TITLE, UIManager.instance.curState);
        Assert.True(Shown("startBtn"));
        // Even 2 s later, the title stays up and the results panel remains hidden.
        Play.Wait(2f);
        Assert.Equal(UIManager.STATE.TITLE, UIManager.instance.curState);
        Assert.True(Shown("startBtn"));
        Assert.False(Play.Find<UI_GameOverPanel>().isShow);

        Play.Click("charSelectBtn");
        Play.Click("nextBtn");
        Play.Click("buyBtn");
        Play.Click("shopBtn");
        // Escape first closes the popup over the shop, then the shop, then leaves character select
        // for the title.
        Play.Key("Escape");
        Assert.False(PopupManager.instance.CheckEnableMessage());
        Assert.True(Play.Find<UI_CoinShopPanel>().isShow);
        Play.Key("Escape");
        Assert.False(Play.Find<UI_CoinShopPanel>().isShow);
        Assert.True(Shown("nextBtn"));
        Play.Key("Escape");
        Assert.True(Shown("startBtn"));
        Assert.False(PopupManager.instance.CheckEnableMessage());

        // On the title, Escape asks to quit; only OK sets the quit flag.
        Play.Key("Escape");
        Assert.Equal(LocalizationManager.instance.getText("WANT_QUIT"), Play.Text("messageLabel"));
        Assert.False(Engine.quit);
        Play.Click("okBtn");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void KoreanSystemLanguageShowsKoreanAndSwitchRetextsLabelsAndSprites()
    {
        CultureInfo culture = CultureInfo.CurrentCulture;
        try
        {
            // The culture is set before the start so the game picks Korean as it starts. The
            // finally restores it for later tests.
            CultureInfo.CurrentCulture = new CultureInfo("ko-KR");
            Play.Start();
            Assert.Equal("시작", Play.Text("startBtnLabel"));
            Assert.Equal("곰돌이", Play.Text("charName"));
            Assert.Equal("title_kr", Play.Find<UISprite>("titleSpr").spriteName);
            Play.Key("Escape");
            Assert.Equal("게임을 종료하시겠습니까?", Play.Text("messageLabel"));
            Assert.Equal("확인", Play.Text("okBtnLabel"));

            // Switching languages re-texts the open labels and swaps the title sprite.
            LocalizationManager.instance.setLocalization("en_us");
            Assert.Equal("START", Play.Text("startBtnLabel"));
            Assert.Equal("OK", Play.Text("okBtnLabel"));
            Assert.Equal("title_en", Play.Find<UISprite>("titleSpr").spriteName);
            // An unknown key gives "-".
            Assert.Equal("-", LocalizationManager.instance.getText("NO_SUCH_KEY"));
            // A text missing in the asked language falls back to the default language (Korean here).
            LocalizationManager.instance.setText("ONLY_KO", "하나", LocalizationManager.LOCALIZATION.ko_kr);
            Assert.Equal("하나", LocalizationManager.instance.getText("ONLY_KO"));
            // An empty text set for English stays empty and does not fall back.
            LocalizationManager.instance.setText("EMPTY", "", LocalizationManager.LOCALIZATION.en_us);
            Assert.Equal("", LocalizationManager.instance.getText("EMPTY"));
            // A destroyed label drops out; the others still follow the language.
            UnityEngine.Object.Destroy(Play.Find<LocalizationLabel>("startBtnLabel").gameObject);
            // After the label is destroyed, switching must still update the other labels.
            LocalizationManager.instance.setLocalization("ko_kr");
            Assert.Equal("확인", Play.Text("okBtnLabel"));
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
        }
    }

    [Fact]
    public void MusicFollowsScreensAndEffectsFollowPlay()
    {
        Play.Start();
        Assert.Equal("TitleBGM", Music());
        // Clears any effects left over from the start.
        Effects();
        Play.Click("startBtn");
        Assert.Equal("GameBGM", Music());
        Assert.Equal(new[] { "btnSound" }, Effects());
        Play.Eat(1);
        // Each eat plays one of two sounds.
        Assert.Matches("^eat_[01]$", Assert.Single(Effects()));
        Play.Front().SetBlock(true);
        Play.Eat(1);
        Assert.Equal(new[] { "coin" }, Effects());
        // A miss in the tutorial plays fail, and the run goes on.
        Play.Miss();
        Assert.Equal(new[] { "fail" }, Effects());

        // Eight more blocks complete the ten, so this miss ends the run. The music stops and
        // gameOver plays a second later.
        Play.Eat(8);
        Play.Miss();
        Assert.Equal("none", Music());
        Effects();
        Play.Wait(1f);
        Assert.Equal(new[] { "gameOver" }, Effects());
        Play.Click("charSelectBtn");
        Assert.Equal("TitleBGM", Music());
        Assert.Equal(new[] { "btnSound" }, Effects());
    }
}
