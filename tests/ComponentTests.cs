/*
 * Tests the smaller components through the test host: the cross-banner list behind the shop's
 * three icons, the device and notification gate, the parsing of social results, a blinking sprite,
 * a frame-based sprite animation, and the inventory equip and drag scripts. Every test starts the
 * game through Play.Start, either directly or through OpenShop, and then drives it with
 * Engine.Frame or host commands before reading component state back. Environment variables that
 * start-up reads are set only around Play.Start and cleared in a finally block, so no later test
 * sees them.
 */
using System;
using System.IO;
using System.Linq;
using com.ixmezo.gcm;
using com.ixmezo.ixmezobase;
using UnityEngine;
using Xunit;

public class ComponentTests
{
    /// <summary>
    /// Starts Main with CROSSBANNER_URL set to url (null means none), opens the shop and waits 0.1
    /// s. It then returns the app name on icon_0 to icon_2, with null for any icon whose object is
    /// inactive. dataFolder passes straight to Play.Start, so a folder from an earlier run can be
    /// reused.
    /// </summary>
    static string[] OpenShop(string url, string dataFolder = null)
    {
        // The variable lives only while Play.Start runs, so the banner must read it during
        // start-up; the finally clears it even if the start throws.
        Environment.SetEnvironmentVariable("CROSSBANNER_URL", url);
        try
        {
            Play.Start("Main", dataFolder);
        }
        finally
        {
            Environment.SetEnvironmentVariable("CROSSBANNER_URL", null);
        }
        Play.Click("shopBtn");
        Play.Wait(0.1f);
        return Enumerable.Range(0, 3).Select(i => Play.Find<IconBtn>("icon_" + i))
            .Select(b => b.gameObject.activeSelf ? b.appName.text : null).ToArray();
    }

    /// <summary>
    /// Makes a new object under parent (null leaves it at the root), adds a T, hands the T out and
    /// returns the object.
    /// </summary>
    static GameObject Make<T>(string name, out T component, Transform parent = null) where T : Component
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent;
        component = go.AddComponent<T>();
        return go;
    }

    [Fact]
    public void CrossBannerFillsIconsFromOnlineThenCachedThenDefaultListAndOpensLinks()
    {
        // A unique folder under the temp path keeps this test's list, icon and cached copy apart
        // from every other run.
        string dir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        byte[] png = new byte[24];
        // Writes 24 bytes as icon.png. Only High's entry points its iconURL at this file, and the
        // icon_0 check below expects the texture loaded from it to report width 57.
        new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A, 0, 0, 0, 13, 0x49, 0x48, 0x44, 0x52, 0, 0, 0, 57, 0, 0, 0, 57 }.CopyTo(png, 0);
        File.WriteAllBytes(Path.Combine(dir, "icon.png"), png);
        string list = Path.Combine(dir, "banner.json");
        // The list mixes ranks with three entries that must not show: appID feedgame, a playstore
        // of "-1", and an empty playstore.
        File.WriteAllText(list, "[" +
            "{\"appName\":\"Self\",\"appID\":\"feedgame\",\"playstore\":\"market://self\",\"appRank\":9}," +
            "{\"appName\":\"Low\",\"appID\":\"low\",\"playstore\":\"market://low\",\"appRank\":2}," +
            "{\"appName\":\"NoStore\",\"appID\":\"none\",\"playstore\":\"-1\",\"appRank\":8}," +
            "{\"appName\":\"Empty\",\"appID\":\"empty\",\"playstore\":\"\",\"appRank\":7}," +
            "{\"appName\":\"High\",\"appID\":\"high\",\"playstore\":\"market://high\",\"appRank\":5,\"iconURL\":\"" + new Uri(Path.Combine(dir, "icon.png")) + "\"}]");

        // Only High (rank 5) and Low (rank 2) remain, higher rank first, so the third icon is
        // inactive and reads as null.
        Assert.Equal(new[] { "High", "Low", null }, OpenShop(new Uri(list).AbsoluteUri));
        Assert.Equal(57, Play.Find<UITexture>("icon_0").mainTexture.width);
        // Clicking an icon opens its playstore link.
        Assert.Contains("OpenURL market://high", Play.Command("click", "icon_0"));

        // GAME_DATA still names the first run's folder, where the fetched list was kept. Passing
        // it back with no URL, or with a URL to a file that doesn't exist, must give the same
        // icons from that kept copy.
        string data = Environment.GetEnvironmentVariable("GAME_DATA");
        Assert.Equal(new[] { "High", "Low", null }, OpenShop(null, data));
        Assert.Equal(new[] { "High", "Low", null }, OpenShop(new Uri(Path.Combine(dir, "missing.json")).AbsoluteUri, data));
        // A fresh folder with no URL has neither a fetched nor a kept list, so the three built-in
        // names appear in this order.
        Assert.Equal(new[] { "Night Runner", "Tap Chef", "Block Puzzle" }, OpenShop(null));

        UISimpleLinkBtn link = Play.Find<UISimpleLinkBtn>("icon_1");
        link.SetLinkBtn("example.com/app");
        Assert.Contains("OpenURL http://example.com/app", Play.Command("click", "icon_1"));
        link.SetLinkBtn("https://example.com/app");
        Assert.Equal("https://example.com/app", link.linkURL);
        link.SetLinkBtn("");
        Assert.False(link.gameObject.activeSelf);
    }

    [Fact]
    public void DeviceBridgeCallsReachTheAndroidStandInsAndComeBack()
    {
        Environment.SetEnvironmentVariable("IXMEZO_EXEC_PARAM", "stage=3");
        try
        {
            // The activity object has to exist before the start so the gate's calls have something
            // to reach; the language check compares against it.
            IxmezoMainActivity.ixmezoActivity = new IxmezoMainActivity();
            Play.Start();
        }
        finally
        {
            Environment.SetEnvironmentVariable("IXMEZO_EXEC_PARAM", null);
        }
        IxmezoGate gate = IxmezoGate.instance;
        Assert.Contains(Environment.MachineName, gate.getDeviceInfo());
        Assert.Equal(IxmezoMainActivity.ixmezoActivity.getLanguage(), gate.getLanguage());
        // The device ID has to be exactly 32 uppercase hex digits.
        Assert.Matches("^[0-9A-F]{32}$", gate.getAdmobDeviceID());
        Assert.Equal(Environment.UserName.ToLowerInvariant() + "@gmail.com", gate.getGoogleAcount());
        Assert.Equal("stage=3", gate.getExecParam());
        // After clearing, the exec parameter reads as an empty string, not null.
        gate.clearExecParam();
        Assert.Equal("", gate.getExecParam());
        Assert.True(gate.checkAutoTime());

        gate.initNotification("sender-1");
        // After initNotification the token is 43 characters of letters, digits, '_' and '-'.
        Assert.Matches("^[A-Za-z0-9_-]{43}$", gate.getDiviceToken());
        gate.notificationEnable = false;
        Assert.False(gate.notificationEnable);
        gate.notificationEnable = true;
        Assert.True(gate.notificationEnable);
        gate.setNightMode(true, 22, 0, 7, 30);
        Assert.True(gate.getNightMode());
        gate.setNightMode(false, 22, 0, 7, 30);
        Assert.False(gate.getNightMode());

        GcmManager gcm = GcmManager.getInstance();
        // Clearing first means only the three alarms set below are counted.
        gate.clearLocalNoti();
        // The shorter overloads fill in the rest: with no ticker the title takes its place, and
        // with no image URL that field is empty, as in the expected "Title|Title|Msg|".
        int a = gate.setLocalNotification("Title", "Msg", 60000);
        int b = gate.setLocalNotification("Title", "Tick", "Msg", 60000);
        int c = gate.setLocalNotification("Title", "Tick", "Msg", "http://img", 60000);
        Assert.Equal(new[] { "Title|Title|Msg|", "Title|Tick|Msg|", "Title|Tick|Msg|http://img" },
            new[] { a, b, c }.Select(id => gcm.Alarms.Single(x => x.id == id)).Select(x => x.title + "|" + x.ticker + "|" + x.message + "|" + x.imageURL));
        // Cancelling one id removes only that alarm; the ids are sorted because list order is not
        // part of the check.
        gate.cancelLocalNotification(b);
        Assert.Equal(new[] { a, c }, gcm.Alarms.Select(x => x.id).OrderBy(id => id));
        gate.clearLocalNoti();
        Assert.Empty(gcm.Alarms);

        string message = null;
        gate.webViewHandler = m => message = m;
        gate.initWebview();
        gate.openURL("http://example.com/event");
        // openURL doesn't call the handler itself; the message arrives only during the next frame.
        Assert.Null(message);
        Engine.Frame();
        Assert.Equal("http://example.com/event", message);
    }

    [Fact]
    public void SocialOnCompleteParsesTheResultForBothHandlers()
    {
        Play.Start();
        IxmezoSocialGate social = IxmezoSocialGate.instance;
        SocialHandlerInfo platform = null;
        SocialHandlerInfo complete = null;
        social.onPlatFormCompleteHandler = info => platform = info;
        social.onCompleteHandler = info => complete = info;
        // One JSON result must reach both handlers as the same parsed object, with request and
        // platform turned into enum values and the flag, message and error code copied over.
        social.onComplete("{\"request\":\"REQ_LOGIN\",\"platform\":\"KAKAO_TALK\",\"isSuccess\":true,\"message\":\"ok\",\"errorCode\":7}");
        Assert.Same(platform, complete);
        Assert.Equal(IxmezoSocialGate.SOCIAL_REQUEST.REQ_LOGIN, complete.request);
        Assert.Equal(IxmezoSocialGate.SOCIAL_PLATFORM.KAKAO_TALK, complete.platform);
        Assert.True(complete.isSuccess);
        Assert.Equal("ok", complete.message);
        Assert.Equal(7, complete.errorCode);
    }

    [Fact]
    public void BlickObjectBlinksItsSpriteCycleAfterCycle()
    {
        Play.Start();
        GameObject go = Make("blink", out UISprite sprite);
        BlickObject blink = go.AddComponent<BlickObject>();
        blink.spr = sprite;
        // isAutoStart lets the blinking begin without any call.
        blink.isAutoStart = true;
        string seen = "";
        for (int frame = 1; frame <= 120; frame++)
        {
            Engine.Frame();
            // Sampling at frames 15, 45, 75 and 105 reads the middle of each 30-frame stretch,
            // away from the frames where the sprite switches.
            if (frame % 30 == 15)
            {
                seen += sprite.enabled ? "on " : "off ";
            }
        }
        Assert.Equal("off on off on ", seen);
        // Blinking only toggles the sprite and never deactivates its object.
        Assert.True(go.activeSelf);
    }

    [Fact]
    public void SpriteAnimPlaysFramesAtItsRateEndlesslyOrNTimes()
    {
        Play.Start();
        GameObject go = Make("anim", out UISprite sprite);
        UISpriteAnim_custom anim = go.AddComponent<UISpriteAnim_custom>();
        anim.mSpriteNames.AddRange(new[] { "a", "b", "c" });
        anim.mFPS = 8;
        // One frame runs before play so the component is set up first.
        Engine.Frame();

        // Records the name shown before the frames and then each new name as it appears. Because
        // the names are single letters, EndsWith compares only the last one.
        Func<int, string> run = frames =>
        {
            string shown = sprite.spriteName;
            for (int i = 0; i < frames; i++)
            {
                Engine.Frame();
                if (!shown.EndsWith(sprite.spriteName)) shown += sprite.spriteName;
            }
            return shown;
        };
        anim.play(-1);
        string endless = run(180);
        // At 8 fps, 180 frames should give between 3 × 8 - 3 = 21 and 3 × 8 = 24 names, in
        // repeating order.
        Assert.InRange(endless.Length, 3 * 8 - 3, 3 * 8);
        Assert.StartsWith("bcabcabca", endless);
        Assert.True(anim.isPlaying);

        // Resetting to "a" makes the record start there; play(2) then shows two full cycles,
        // "abcabc", and stops.
        sprite.spriteName = "a";
        anim.play(2);
        Assert.Equal("abcabc", run(180));
        Assert.False(anim.isPlaying);
    }

    [Fact]
    public void InventoryScriptsEquipAttachAndSwapItems()
    {
        Play.Start();
        // mDraggedItem is static and can hold an item from an earlier test, so it is cleared
        // first.
        UIItemSlot.mDraggedItem = null;
        // Giving the model a child lets the test check that the whole hierarchy is copied onto the
        // hand.
        GameObject model = new GameObject("swordModel");
        new GameObject("blade").transform.parent = model.transform;
        Make("db", out InvDatabase db);
        InvBaseItem sword = new InvBaseItem { id16 = 1, name = "Sword", slot = InvBaseItem.Slot.Weapon, attachment = model, iconName = "sword" };
        InvBaseItem shield = new InvBaseItem { id16 = 2, name = "Shield", slot = InvBaseItem.Slot.Shield, minItemLevel = 3, maxItemLevel = 4 };
        db.items.AddRange(new[] { sword, shield });

        GameObject hero = Make("hero", out InvEquipment equipment);
        Make("hand", out InvAttachmentPoint hand, hero.transform);
        hand.slot = InvBaseItem.Slot.Weapon;
        // ID 99 isn't in the database, so one frame must log a warning for it and still equip
        // items 1 and 2. After that the component is gone from the hero.
        hero.AddComponent<EquipItems>().itemIDs = new[] { 1, 99, 2 };
        Assert.Contains("warning: Can't resolve the item ID of 99", Play.Output(() => Engine.Frame()));
        Assert.Same(sword, equipment.GetItem(InvBaseItem.Slot.Weapon).baseItem);
        Assert.Same(shield, equipment.GetItem(InvBaseItem.Slot.Shield).baseItem);
        Assert.Null(hero.GetComponent<EquipItems>());
        Assert.Equal(1, hand.transform.childCount);
        // The copy is named with "(Clone)" and keeps the blade child.
        Transform copy = hand.transform.GetChild(0);
        Assert.Equal("swordModel(Clone)", copy.name);
        Assert.Equal("blade", copy.GetChild(0).name);

        Make("slot", out UIEquipmentSlot slot);
        slot.equipment = equipment;
        slot.slot = InvBaseItem.Slot.Weapon;
        slot.label = slot.gameObject.AddComponent<UILabel>();
        Make("store", out UIStorageSlot store);
        store.storage = store.gameObject.AddComponent<UIItemStorage>();
        store.label = store.gameObject.AddComponent<UILabel>();
        Engine.Frame();
        Assert.Equal("Sword", slot.label.text);
        // Clicking the equipment slot with nothing dragged lifts the sword. It becomes the dragged
        // item, leaves the equipment and the label, and its copy leaves the hand.
        slot.SendMessage("OnClick");
        Engine.Frame();
        Assert.Same(sword, UIItemSlot.mDraggedItem.baseItem);
        Assert.Equal("", slot.label.text);
        Assert.Null(equipment.GetItem(InvBaseItem.Slot.Weapon));
        Assert.Equal(0, hand.transform.childCount);
        // Clicking the empty storage slot drops the dragged sword there.
        store.SendMessage("OnClick");
        Engine.Frame();
        Assert.Null(UIItemSlot.mDraggedItem);
        Assert.Equal("Sword", store.label.text);
        // A second storage click picks the sword up again, and the equipment click puts it back
        // along with its copy on the hand.
        store.SendMessage("OnClick");
        slot.SendMessage("OnClick");
        Engine.Frame();
        Assert.Equal("Sword", slot.label.text);
        Assert.Equal(1, hand.transform.childCount);

        Make("other", out InvEquipment other);
        Make("randomBtn", out EquipRandomItem random);
        random.equipment = other;
        // The asserts expect 30 random clicks to have equipped both the weapon and the shield,
        // with the shield's level drawn from its 3 to 4 range.
        for (int i = 0; i < 30; i++)
        {
            random.SendMessage("OnClick");
        }
        Assert.Same(sword, other.GetItem(InvBaseItem.Slot.Weapon).baseItem);
        Assert.InRange(other.GetItem(InvBaseItem.Slot.Shield).itemLevel, 3, 4);
    }
}
