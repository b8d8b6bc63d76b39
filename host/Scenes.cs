// Builds the game's two scenes, Loader and Main, in code, as the engine would load them from scene
// files: every object and field that the scripts read, wired as they read it, with blank art.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using loader;

/// <summary>
/// Each builder creates one scene's objects and sets every field its scripts read, wiring panels,
/// labels and buttons to each other by reference.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        // These are the names Application.LoadLevel receives: Loader from Program, and Main
        // through LoadMain.mainScene.
        Engine.RegisterScene("Loader", BuildLoader);
        Engine.RegisterScene("Main", BuildMain);
    }

    public static TextAsset Asset(string name)
    {
        // Resources are looked up by manifest name in the assembly holding GameManager; a name not
        // embedded gives a null stream, and the StreamReader constructor then throws
        // ArgumentNullException.
        using (Stream s = typeof(GameManager).Assembly.GetManifestResourceStream(name))
        using (StreamReader r = new StreamReader(s))
        {
            // The asset keeps the resource name, e.g. "Localization.json".
            return new TextAsset(r.ReadToEnd()) { name = name };
        }
    }

    static GameObject Make(string name, Transform parent = null)
    {
        GameObject go = new GameObject(name);
        // A null parent leaves the object at the top of the hierarchy.
        go.transform.parent = parent;
        return go;
    }

    static T Make<T>(string name, Transform parent = null) where T : Component
    {
        return Make(name, parent).AddComponent<T>();
    }

    static UILabel Label(string name, Transform parent, string key = null)
    {
        UILabel label = Make<UILabel>(name, parent);
        // With a key, the label also gets a LocalizationLabel that holds it; without one, no
        // localization component is added.
        if (key != null) label.gameObject.AddComponent<LocalizationLabel>().key = key;
        return label;
    }

    static T Button<T>(string name, Transform parent, string key = null) where T : UISimpleBtn
    {
        T btn = Make<T>(name, parent);
        // A button with a key gets a child caption named after it plus "Label", so startBtn gets
        // startBtnLabel; without a key there is no child at all.
        if (key != null) Label(name + "Label", btn.transform, key);
        return btn;
    }

    static UISimpleBtn Button(string name, Transform parent, string key = null)
    {
        return Button<UISimpleBtn>(name, parent, key);
    }

    static UI_CoinDisplayer CoinDisplay(Transform parent)
    {
        // Every coin display uses the same child names, coinLabel and shopBtn, so a click on
        // shopBtn reaches whichever visible display comes first.
        UI_CoinDisplayer display = Make<UI_CoinDisplayer>("coinDisplay", parent);
        display.coinLabel = Label("coinLabel", display.transform);
        display.shopBtn = Button("shopBtn", display.transform);
        return display;
    }

    static Texture2D Blank(string name)
    {
        // A 1x1 texture that carries only a name, which Show prints.
        return new Texture2D(1, 1) { name = name };
    }

    static void BuildLoader()
    {
        Camera cam = Make<Camera>("Main Camera");
        LoadMain load = Make<LoadMain>("LoadMain");
        load.cam = cam;
        load.bgColor = new Color(1f, 1f, 1f);
        // This must equal the name BuildMain is registered under.
        load.mainScene = "Main";
        load.logo = Make<UITexture>("logo", load.transform);
        load.logo_0 = Blank("logo_0");
        load.logo_1 = Blank("logo_1");
    }

    static tk2dSpriteAnimation Character(string prefix)
    {
        // Each library holds eight clips of three frames named prefix_clip_frame:
        // Character("bear") gives clip eat_L with frames bear_eat_L_0 to bear_eat_L_2, and at 12
        // fps one pass lasts 0.25 seconds.
        tk2dSpriteAnimation lib = new tk2dSpriteAnimation { name = prefix };
        string[] loops = { "idle", "over_L", "over_R", "over_D" };
        lib.clips = new[] { "idle", "eat_L", "eat_R", "fail_L", "fail_R", "over_L", "over_R", "over_D" }
            .Select(n => new tk2dSpriteAnimationClip
            {
                name = n,
                fps = 12f,
                frames = new[] { prefix + "_" + n + "_0", prefix + "_" + n + "_1", prefix + "_" + n + "_2" },
                wrapMode = loops.Contains(n) ? tk2dSpriteAnimationClip.WrapMode.Loop : tk2dSpriteAnimationClip.WrapMode.Once
            }).ToArray();
        return lib;
    }

    static void BuildMain()
    {
        Make<Camera>("Main Camera");

        Make<LocalizationManager>("LocalizationManager").localizationDB = Asset("Localization.json");

        SoundManager sound = Make<SoundManager>("SoundManager");
        sound.BGM = Make<AudioSource>("BGM", sound.transform);
        sound.effect = Make<AudioSource>("effect", sound.transform);
        // Each name must be a public field of SoundManager: GetField returns null for any other
        // name, and SetValue on that null throws NullReferenceException.
        foreach (string clip in new[] { "TitleBGM", "GameBGM", "eat_0", "eat_1", "coin", "fail", "gameOver", "btnSound", "select", "buy" })
        {
            // The clips carry only a name, which Show reports as the music playing.
            typeof(SoundManager).GetField(clip).SetValue(sound, new AudioClip { name = clip });
        }

        Transform root = Make("UI Root").transform;

        Make<AdManager>("AdManager");

        CharacterManager characters = Make<CharacterManager>("CharacterManager");
        // Each entry's index equals its array position; entry 0 is a placeholder with no
        // animation, and only bear starts usable and free, while the others cost 500, 1000 and
        // 1500.
        characters.charInfoArr = new[]
        {
            new CharInfo { name = "none", index = 0 },
            new CharInfo { name = "bear", index = 1, charName_en = "Bear", charName_kr = "곰돌이", price = 0, isUseable = true, sprAnim = Character("bear") },
            new CharInfo { name = "rabbit", index = 2, charName_en = "Rabbit", charName_kr = "토끼", price = 500, sprAnim = Character("rabbit") },
            new CharInfo { name = "cat", index = 3, charName_en = "Cat", charName_kr = "고양이", price = 1000, sprAnim = Character("cat") },
            new CharInfo { name = "pig", index = 4, charName_en = "Hungry[n]Pig", charName_kr = "배고픈[n]돼지", price = 1500, sprAnim = Character("pig") },
        };

        Transform stage = Make("gameStage").transform;
        GameObject template = Make("FoodBlock");
        // The template is inactive, so Show leaves it out; GameManager receives it as
        // orgFoodBlock.
        template.SetActive(false);
        FoodBlock food = template.AddComponent<FoodBlock>();
        food.leftFood = Make<tk2dSprite>("leftFood", template.transform);
        food.rightFood = Make<tk2dSprite>("rightFood", template.transform);
        food.leftDish = Make<tk2dSprite>("leftDish", template.transform);
        food.rightDish = Make<tk2dSprite>("rightDish", template.transform);

        Transform panels = Make("Panels", root).transform;
        UI_GamePanel gameUI = Make<UI_GamePanel>("GameUIPanel", panels);
        gameUI.gameScore = Label("gameScore", gameUI.transform);
        gameUI.progressBar = Make<UIProgressBar>("timeBar", gameUI.transform);
        gameUI.frontProgress = Make<UISprite>("frontProgress", gameUI.progressBar.transform);
        gameUI.leftTouch = Make<UISpriteAnim_custom>("leftTouch", gameUI.transform);
        gameUI.rightTouch = Make<UISpriteAnim_custom>("rightTouch", gameUI.transform);
        // Both touch hints get their own UISprite and the same two-frame animation at 4 fps, with
        // autoStart set.
        foreach (UISpriteAnim_custom touch in new[] { gameUI.leftTouch, gameUI.rightTouch })
        {
            touch.mSprite = touch.gameObject.AddComponent<UISprite>();
            touch.mSprite.spriteName = "touch_0";
            touch.mSpriteNames.AddRange(new[] { "touch_0", "touch_1" });
            touch.mFPS = 4;
            touch.autoStart = true;
        }

        GameManager game = Make<GameManager>("GameManager");
        game.gameStage = stage;
        game.orgFoodBlock = food;
        game.player = Make<tk2dSpriteAnimator>("player", stage);
        game.player.gameObject.AddComponent<tk2dSprite>();
        // 300 units up, well inside the 2000-unit bound Program uses to decide what is visible.
        game.player.transform.localPosition = new Vector3(0f, 300f, 0f);
        game.charName = Label("charName", stage);
        game.gameUI = gameUI;
        // scoreLabel and gameUI.gameScore refer to one and the same label.
        game.scoreLabel = gameUI.gameScore;

        InputManager input = Make<InputManager>("InputManager");
        input.leftPad = Make("leftPad", gameUI.transform);
        // The pads are children of the game panel, so they are active in the hierarchy only while
        // it is.
        input.rightPad = Make("rightPad", gameUI.transform);

        UIManager ui = Make<UIManager>("UIManager");
        ui.gameStage = stage;
        ui.gameUIPanel = gameUI;

        UI_TitlePanel title = Make<UI_TitlePanel>("TitlePanel", panels);
        title.titleSpr = Make<UISprite>("titleSpr", title.transform);
        title.titleSpr.gameObject.AddComponent<LocalizationSprite>().key = "TITLE";
        title.startBtn = Button("startBtn", title.transform, "BTN_START");
        title.charSelectBtn = Button("charSelectBtn", title.transform, "BTN_CHARACTER");
        title.rankBtn = Button("rankBtn", title.transform);
        title.achievementBtn = Button("achievementBtn", title.transform);
        title.coinDisplay = CoinDisplay(title.transform);
        ui.titlePanel = title;

        UI_GameOverPanel over = Make<UI_GameOverPanel>("GameOverPanel", panels);
        over.scorePanel = Make("scorePanel", over.transform);
        Label("scoreTitle", over.scorePanel.transform, "TXT_SCORE");
        over.currentScore = Label("currentScore", over.scorePanel.transform);
        Label("bestTitle", over.scorePanel.transform, "TXT_BEST");
        over.bestScore = Label("bestScore", over.scorePanel.transform);
        Label("coinTitle", over.scorePanel.transform, "TXT_COIN");
        over.getCoin = Label("getCoin", over.scorePanel.transform);
        over.coinDisplay = CoinDisplay(over.transform);
        over.restartBtn = Button("restartBtn", over.transform, "BTN_RESTART");
        over.charSelectBtn = Button("charSelectBtn", over.transform, "BTN_CHARACTER");
        // The field is bonustCoinBtn, but the object, and so the click command, uses the name
        // bonusCoinBtn.
        over.bonustCoinBtn = Button("bonusCoinBtn", over.transform, "BTN_BONUS");
        over.rankBtn = Button("rankBtn", over.transform);
        over.achievementBtn = Button("achievementBtn", over.transform);
        ui.gameoverUIPanel = over;

        UI_CharacterSelect select = Make<UI_CharacterSelect>("CharacterPanel", panels);
        // The character panel uses the same player animator as the game, not a copy.
        select.player = game.player;
        select.selectBtn = Button("selectBtn", select.transform, "BTN_SELECT");
        select.buyBtn = Button("buyBtn", select.transform, "BTN_BUY");
        // The price label is a child of buyBtn, so it is hidden or shown with that button.
        select.charPrice = Label("charPrice", select.buyBtn.transform);
        select.prevBtn = Button("prevBtn", select.transform);
        select.nextBtn = Button("nextBtn", select.transform);
        select.coinDisplay = CoinDisplay(select.transform);
        ui.characterPanel = select;

        UI_CoinShopPanel shop = Make<UI_CoinShopPanel>("CoinShopPanel", panels);
        Label("shopTitle", shop.transform, "TXT_SHOP");
        shop.closeBtn = Button("closeBtn", shop.transform, "BTN_CLOSE");
        shop.coinItem_0 = Button("coinItem_0", shop.transform, "COIN_PACK_0");
        shop.coinItem_1 = Button("coinItem_1", shop.transform, "COIN_PACK_1");
        shop.coinItem_2 = Button("coinItem_2", shop.transform, "COIN_PACK_2");
        shop.banner = Make<CrossBanner>("crossBanner", shop.transform);
        // An unset CROSSBANNER_URL leaves wwwURL empty; defualtData is read from the embedded
        // CrossBanner.json either way.
        shop.banner.wwwURL = Environment.GetEnvironmentVariable("CROSSBANNER_URL") ?? string.Empty;
        shop.banner.defualtData = Asset("CrossBanner.json");
        shop.banner.appID = "feedgame";
        shop.banner.btns = new IconBtn[3];
        // Three icons, icon_0 to icon_2, each with a UITexture, a UISimpleLinkBtn and an appName_i
        // label as child.
        for (int i = 0; i < shop.banner.btns.Length; i++)
        {
            IconBtn icon = Make<IconBtn>("icon_" + i, shop.banner.transform);
            icon.gameObject.AddComponent<UITexture>();
            icon.btn = icon.gameObject.AddComponent<UISimpleLinkBtn>();
            icon.appName = Label("appName_" + i, icon.transform);
            shop.banner.btns[i] = icon;
        }
        ui.coinShopPanel = shop;

        // The popup sits under UI Root beside Panels, not inside it.
        MessagePopup popup = Make<MessagePopup>("MessagePopup", root);
        popup.messageLabel = Label("messageLabel", popup.transform);
        popup.okBtn = Button("okBtn", popup.transform, "BTN_OK");
        popup.cancelBtn = Button("cancelBtn", popup.transform, "BTN_CANCEL");
        Make<PopupManager>("PopupManager").messagePopup = popup;
    }
}
