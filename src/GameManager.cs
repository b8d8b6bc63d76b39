/*
 * Runs a tap game in which the player clears a stack of five food rows by pressing the left pad,
 * the right pad or both to match the front row. Start loads saved data, builds the row pool, and
 * wires payments, ads, Google Play Games sign-in and the animation callback. InputManager feeds
 * keys through inputKey, and Update compares each key with the front row, calling matchBlock to
 * recycle a cleared row to the back or failBlock on a miss or timeout. The first ten rows come
 * from a shuffled tutorial list, and later rows are random. The level rises with the success
 * count, which speeds up the time-bar drain and makes a miss end the run through GameOver.
 */
using UnityEngine;
using System.Collections.Generic;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class GameManager : MonoBehaviour
{

    public Transform gameStage;
    public FoodBlock orgFoodBlock;
    public tk2dSpriteAnimator player;
    public UILabel charName;

    /// <summary>
    /// Rows in display order. Element 0 is the one to match, and each block's index equals its
    /// position after resetBlockIndex.
    /// </summary>
    private List<FoodBlock> foodBlockList;

    public UI_GamePanel gameUI;
    public UILabel scoreLabel;

    /// <summary>
    /// The time bar runs from 0 to 100 and starts at 50. It gains 3 per match and drains
    /// timeUnit*(level-1)*0.5 per second.
    /// </summary>
    private float maxTimeBar = 100;
    private float currentTimeBar = 50;
    private float timeUnit = 7;
    
    /// <summary>
    /// isGameStart is true from gameStart until GameOver. isGamePlay turns on with the first key,
    /// so nothing is checked before the player begins.
    /// </summary>
    private bool isGameStart = false;
    private bool isGamePlay = false;
    public int gameScore = 0;
    /// <summary>
    /// Coins collected in the current run. They are added to GameData only at GameOver.
    /// </summary>
    public int addCoin = 0;
    /// <summary>
    /// Matches in this run, used only by getLevel.
    /// </summary>
    private int successN = 0;
    private BLOCK_VALUE inputedKey = BLOCK_VALUE.NONE;

    /// <summary>
    /// Ten rows fed to the first ten slots. The first two are taken in order (LEFT, RIGHT), and the
    /// rest are drawn at random.
    /// </summary>
    private BLOCK_VALUE[] tutorial_steps = new BLOCK_VALUE[]
    {
     BLOCK_VALUE.LEFT,
     BLOCK_VALUE.RIGHT,
     BLOCK_VALUE.DOUBLE,
     BLOCK_VALUE.DOUBLE,
     BLOCK_VALUE.LEFT,
     BLOCK_VALUE.LEFT,
     BLOCK_VALUE.LEFT,
     BLOCK_VALUE.RIGHT,
     BLOCK_VALUE.RIGHT,
     BLOCK_VALUE.RIGHT
    };

    /// <summary>
    /// Remaining tutorial rows. Null means the list is refilled from tutorial_steps on the next
    /// draw. An empty list means the tutorial is over, and draws return NULL.
    /// </summary>
    private List<BLOCK_VALUE> currentTutorialStep = null;
    /// <summary>
    /// Set when a miss ends the run, so the fail animation is followed by an over animation.
    /// </summary>
    private bool isFail = false;
    private BLOCK_VALUE lastKey = BLOCK_VALUE.NONE;
    /// <summary>
    /// Seconds left to press the second pad on a DOUBLE row. -999 means no window is open, and a
    /// value between -100 and 0 means the window has just expired.
    /// </summary>
    private float doubleBlockCheckCount = -999;
    private static GameManager _instance = null;
    public static GameManager instance { get { return _instance; } }

    void Awake()
    {
        _instance = this;
    }

    // Use this for initialization
    void Start()
    {
        // Data must be loaded before ChangeChar reads charIndex.
        GameData.instance.loadGameData();
        player.AnimationCompleted = playerAniComplete;
        setFoodBlockPool();
        ChangeChar(GameData.instance.charIndex);
        
        Debug.Log(Application.systemLanguage);
        // Korean devices get ko_kr, and every other language gets en_us.
        switch (Application.systemLanguage)
        {
            case SystemLanguage.Korean:
                LocalizationManager.instance.defaultLocal = LocalizationManager.instance.selectedLocal = LocalizationManager.LOCALIZATION.ko_kr;
                break;
            case SystemLanguage.English:
                LocalizationManager.instance.defaultLocal = LocalizationManager.instance.selectedLocal = LocalizationManager.LOCALIZATION.en_us;
                break;
            default:
                LocalizationManager.instance.defaultLocal = LocalizationManager.instance.selectedLocal = LocalizationManager.LOCALIZATION.en_us;
                break;
        }

        IxmezoGate.instance.init();
        IxmezoGate.instance.Payment.setPaymentStore(IxmezoPaymentGate.PAYMENT_STORE.GOOGLE_PLAY_STORE);
        // Purchase results are routed to GameData.
        IxmezoGate.instance.Payment.onPaymentHandler = GameData.instance.OnPaymentComplete;
        AdManager.instance.testDeviceId = IxmezoGate.instance.getAdmobDeviceID();
        AdManager.instance.Init(false);
        AdManager.instance.ShowBanner();

        #region KGP Login
        PlayGamesClientConfiguration config =
            new PlayGamesClientConfiguration.Builder().Build();

        PlayGamesPlatform.InitializeInstance(config);
        PlayGamesPlatform.DebugLogEnabled = true;
        PlayGamesPlatform.Activate();

        Debug.Log("-------->    LoginSuccess" + Social.localUser.authenticated);

        // Sign-in is requested only when the user is not already authenticated. The result is only
        // logged.
        if (!Social.localUser.authenticated)
        {
            Social.localUser.Authenticate(success => {
                Debug.Log("LoginSuccess    " + success);
            });
        }
        #endregion

    }

    public void restartGame()
    {
        // Clearing the list makes the next draws refill the tutorial. Slots 0 and 1 get LEFT and
        // RIGHT in order, and the other three get random tutorial steps.
        currentTutorialStep = null;

        foreach (FoodBlock b in foodBlockList)
        {
            b.SetBlock(GetTutorialBlock(b.index));
        }

        gameStart();

    }

    public void gameStart()
    {
        ShowFoods();
        inputedKey = BLOCK_VALUE.NONE;
        gameScore = 0;
        successN = 0;
        addCoin = 0;
        playerAni(PLAYER_ANIM.IDLE);
        isGameStart = true;
        // Input checks and the timer stay off until Update sees the first key.
        isGamePlay = false;
        isFail = false;
        currentTimeBar = 50;
        gameUI.setTimeBar(currentTimeBar, maxTimeBar, false);
        gameUI.UpdateInfo();
        showHint();
    }

    public void ShowFoods()
    {
        foreach (FoodBlock b in foodBlockList)
        {
            b.gameObject.SetActive(true);
        }
    }

    public void HideFoods()
    {
        foreach (FoodBlock b in foodBlockList)
        {
            b.gameObject.SetActive(false);
        }
    }

    void setFoodBlockPool()
    {
        foodBlockList = new List<FoodBlock>();
        currentTutorialStep = null;

        // Five rows are built 200 units apart, from y = 0 down to y = -800, and take the first
        // five tutorial draws.
        for (int i = 0; i < 5; i++)
        {
            GameObject o = GameObject.Instantiate(orgFoodBlock.gameObject) as GameObject;
            o.transform.parent = gameStage;
            o.transform.localScale = Vector3.one;
            o.transform.localPosition = new Vector3(0, -200 * i, -2);

            FoodBlock f = o.GetComponentInChildren<FoodBlock>();
            f.SetIndex(i);
            f.SetBlock(GetTutorialBlock(i));
            foodBlockList.Add(f);
        }
    }

    #region input handler
    public void inputKey(BLOCK_VALUE k)
    {
        inputedKey = k;
    }
    #endregion

    public void ChangeChar(int charIndex)
    {
        CharInfo charData = CharacterManager.instance.GetCharacterInfo(charIndex);
        player.Library = charData.sprAnim;
        // Korean names are used only for the ko_kr locale. "[n]" in a name becomes a line break.
        charName.text = (LocalizationManager.instance.selectedLocal == LocalizationManager.LOCALIZATION.ko_kr ? charData.charName_kr : charData.charName_en).Replace("[n]","\n");
        player.Play("idle");
    }

    #region player animation

    public enum PLAYER_ANIM
    {
        IDLE,
        EAT,
        FAIL,
        OVER
    }

    /// <summary>
    /// For DOUBLE rows the left or right clip is picked 50/50. OVER has no case, so it plays idle.
    /// </summary>
    private void playerAni(PLAYER_ANIM anim, BLOCK_VALUE d = BLOCK_VALUE.NONE)
    {
        string ani = "idle";
        switch (anim)
        {
            case PLAYER_ANIM.IDLE:
                ani = "idle";
                break;
            case PLAYER_ANIM.EAT:
                if (d == BLOCK_VALUE.LEFT)
                {
                    ani = "eat_L";
                }
                else if(d == BLOCK_VALUE.RIGHT)
                {
                    ani = "eat_R";
                }
                else if (d == BLOCK_VALUE.DOUBLE)
                {
                    ani = UnityEngine.Random.RandomRange(0, 2) >= 1 ? "eat_R" : "eat_L";   
                }
                break;
            case PLAYER_ANIM.FAIL:
                if (d == BLOCK_VALUE.LEFT)
                {
                    ani = "fail_L";
                }
                else if (d == BLOCK_VALUE.RIGHT)
                {
                    ani = "fail_R";
                }
                else if (d == BLOCK_VALUE.DOUBLE)
                {
                    ani = UnityEngine.Random.RandomRange(0, 2) >= 1 ? "fail_R" : "fail_L";
                }
                break;
        }

        player.Play("idle");
        player.Play(ani);
    }

    /// <summary>
    /// After a fail clip in a game-ending miss, the matching over clip plays once and isFail is
    /// cleared. Any other non-idle clip, including the over clip, returns to idle when it ends.
    /// </summary>
    private void playerAniComplete(tk2dSpriteAnimator anim, tk2dSpriteAnimationClip clip)
    {
        if (clip.name == "idle")
        {
            return;
        }
        else if (isFail)
        {
            string overAnim = "over_L";
            switch (clip.name)
            {
                case "fail_L":
                    overAnim = "over_L";
                    break;
                case "fail_R":
                    overAnim = "over_R";
                    break;
                case "fail_D":
                    overAnim = "over_D";
                    break;
            }
            player.Play(overAnim);
            isFail = false;
            return;
        }
        player.Play("idle");
    }
    #endregion

    #region  food handler
    private bool checkMatchingFoodBlock(FoodBlock nextBlock, BLOCK_VALUE v)
    {
        return (nextBlock.blockValue == v);
    }

    public enum BLOCK_VALUE
    {
        LEFT,
        RIGHT,
        DOUBLE,
        NONE,
        NULL
    }

    /// <summary>
    /// Returns NULL once the tutorial list is empty. An index below 2 takes the front of the list,
    /// so slots 0 and 1 get LEFT and then RIGHT. The default of 99 draws at random. Only
    /// restartGame and setFoodBlockPool reset the list to null.
    /// </summary>
    private BLOCK_VALUE GetTutorialBlock(int index = 99)
    {
        if (currentTutorialStep != null && currentTutorialStep.Count <= 0)
        {
            return BLOCK_VALUE.NULL;
        }

        if (currentTutorialStep == null)
        {
            currentTutorialStep = new List<BLOCK_VALUE>();
            for (int i = 0; i < tutorial_steps.Length; i++)
            {
                currentTutorialStep.Add(tutorial_steps[i]);
            }
        }

        int randomPop = 0;
        if (index >= 2) randomPop = Random.RandomRange(0, currentTutorialStep.Count);
        BLOCK_VALUE arrVal = currentTutorialStep[randomPop];
        currentTutorialStep.RemoveAt(randomPop);
        return arrVal;
    }

    #endregion


    void showHint()
    {
        FoodBlock nextBlock = foodBlockList[0];
        // The touch hint shows only at level 1. Later levels hide it.
        if (getLevel() > 1)
            gameUI.showTouch(BLOCK_VALUE.NONE);
        else
            gameUI.showTouch(nextBlock.blockValue);
    }

    void matchBlock()
    {
        FoodBlock nextBlock = foodBlockList[0];

        
        playerAni(PLAYER_ANIM.EAT, nextBlock.blockValue);

        // Coins count only toward this run until GameOver.
        if (nextBlock.coinBlock) addCoin++;
        gameScore++;
        successN++;


        if (nextBlock.coinBlock) SoundManager.instance.CoinSound();
        else SoundManager.instance.EatSound();


        // The front row is recycled: it is refilled, parked at y = -1000 and appended.
        // resetBlockIndex then sends it to slot 4 (y = -800) while the others move up 200.
        foodBlockList.Remove(nextBlock);
        BLOCK_VALUE arrVal = GetTutorialBlock();
        if (arrVal == BLOCK_VALUE.NULL) 
        {
            // After the tutorial, each new row is random, with a 1 in 25 chance (a roll of 0 from
            // 0–24) of carrying a coin.
            nextBlock.SetBlock(Random.RandomRange(0, 25) == 0);
        }
        else
        {
            nextBlock.SetBlock(arrVal);
        }
        nextBlock.transform.localPosition = new Vector3(0, -1000, -2);
        foodBlockList.Add(nextBlock);

        resetBlockIndex();
        addTime();
        gameUI.UpdateInfo();

        showHint();
    }

    void failBlock(BLOCK_VALUE v)
    {
        // At level 1 a miss only plays the fail animation and sound. From level 2 on, a miss ends
        // the run.
        if (getLevel() > 1)
        {
            isFail = true;
            GameOver();
        }



        playerAni(PLAYER_ANIM.FAIL, v);
        SoundManager.instance.FailSound();
    }

    void GameOver()
    {
        // The guard makes GameOver run once per run, even if several failures arrive.
        if (!isGameStart) return;

        isGameStart = false;
        isGamePlay = false;
        UIManager.instance.GameOver();
        // The setter also adds gameScore to totalScore.
        GameData.instance.bestScore = gameScore;
        GameData.instance.addCoin(addCoin);
        GameData.instance.saveGameData();

        Social.ReportScore(gameScore, "LEADERBOARD_ID_PLACEHOLDER", (bool s) => {
        });
        // Progress is a percentage. totalScore/1, /10 and /100 reach 100 at 100, 1,000 and 10,000
        // total points. The coin reports reach 100 at 10, 30 and 50 coins in one run; for example,
        // 5 coins reports 50, about 16.7 and 10.
        Social.ReportProgress("ACHIEVEMENT_ID_PLACEHOLDER_1", GameData.instance.totalScore / 1f, (bool s) => {
        });
        Social.ReportProgress("ACHIEVEMENT_ID_PLACEHOLDER_2", GameData.instance.totalScore / 10f, (bool s) => {
        });
        Social.ReportProgress("ACHIEVEMENT_ID_PLACEHOLDER_3", GameData.instance.totalScore / 100f, (bool s) => {
        });
        Social.ReportProgress("ACHIEVEMENT_ID_PLACEHOLDER_4", addCoin * 100f / 10f, (bool s) => {
        });
        Social.ReportProgress("ACHIEVEMENT_ID_PLACEHOLDER_5", addCoin * 100f / 30f, (bool s) => {
        });
        Social.ReportProgress("ACHIEVEMENT_ID_PLACEHOLDER_6", addCoin * 100f / 50f, (bool s) => {
        });
    }

    void addTime()
    {
        // Each match adds 3, capped at maxTimeBar.
        currentTimeBar += 3f;
        currentTimeBar = Mathf.Min(maxTimeBar, currentTimeBar);
        gameUI.setTimeBar(currentTimeBar, maxTimeBar, true);
        gameUI.ShowBlink();
    }

    void resetBlockIndex()
    {
        for (int i = 0; i < foodBlockList.Count; i++)
        {
            FoodBlock f = foodBlockList[i];
            f.SetIndex(i);
        }
    }

    void Update()
    {
        if (!isGameStart) return;
        // The first key latches isGamePlay on.
        if (inputedKey != BLOCK_VALUE.NONE)
        {
            isGamePlay = true;
        }
        if (!isGamePlay) return;

        // The double window counts down before input is read. A second press arriving in the frame
        // the window expires is therefore dropped along with the fail.
        if (doubleBlockCheckCount > 0)
        {
            doubleBlockCheckCount -= Time.deltaTime;
        }

        // The window expired without the second pad, so the fail uses the side that was pressed
        // first.
        if (doubleBlockCheckCount > -100 && doubleBlockCheckCount <= 0)
        {
            Debug.Log("doubleBlockCheckCount MISS!!!  ");
            doubleBlockCheckCount = -999;
            failBlock(lastKey);
            inputedKey = BLOCK_VALUE.NONE;
        }

        if (inputedKey != BLOCK_VALUE.NONE)
        {
            FoodBlock nextBlock = foodBlockList[0];
            // With one pad held, InputManager sends DOUBLE when the second pad is pressed. A
            // DOUBLE row is therefore matched by pressing one pad and then the other while holding
            // the first.
            if (checkMatchingFoodBlock(nextBlock, inputedKey))
            {
                Debug.Log("Match!!");
                doubleBlockCheckCount = -999;
                matchBlock();
            }
            else if (doubleBlockCheckCount > 0)
            {
                Debug.Log("Double MISS!!!");
                doubleBlockCheckCount = -999;
                failBlock(inputedKey);
            }
            else if (nextBlock.blockValue == BLOCK_VALUE.DOUBLE)
            {
                // A single pad on a DOUBLE row opens a 0.1-second window for the other pad instead
                // of failing at once.
                doubleBlockCheckCount = 0.1f;
                lastKey = inputedKey;
            }
            else
            {
                Debug.Log("MISS!!!");
                doubleBlockCheckCount = -999;
                failBlock(inputedKey);
            }
            inputedKey = BLOCK_VALUE.NONE;
        }
        // The drain per second is 7*(level-1)*0.5: 0 at level 1, 3.5 at level 2 and 24.5 at level
        // 8.
        currentTimeBar -= timeUnit * (getLevel()-1) * 0.5f * Time.deltaTime;
        gameUI.setTimeBar(currentTimeBar, maxTimeBar, false);
        // This is reachable only from level 2, since the bar starts at 50 and does not drain at
        // level 1. It ends the run, and DOUBLE makes the fail side random.
        if (currentTimeBar < 0)
        {
            failBlock(BLOCK_VALUE.DOUBLE);
        }
    }

    /// <summary>
    /// successN of 0–9 is level 1, 10–24 is level 2 and 25–49 is level 3. After that, 250, 450, 700
    /// and 1,000 mark the start of levels 5 to 8.
    /// </summary>
    private int getLevel()
    {
        if (successN < 10) return 1;
        if (successN < 25) return 2;
        if (successN < 50) return 3;
        if (successN < 250) return 4;
        if (successN < 450) return 5;
        if (successN < 700) return 6;
        if (successN < 1000) return 7;
        return 8;
    }

}
