/*
 * Drives the table widgets of game "42" in a Unity scene advanced by EngineHost: localised labels,
 * domino tiles, the header, battery bars, the profile, quick-seat, rule and take-coin pages, and
 * lobby room entries. Time moves only through RunFrames, RunSeconds or RunUntil, so each assert
 * pins a window between two steps rather than an instant. Tests that need the server use
 * Scene.StartLoggedIn in a using block and inspect server.Received. Shared singletons such as
 * LocManager and SystemInfo are put back before a test returns.
 */
using System.Linq;
using ClientProto;
using Game42;
using GAPLEProto;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Scene;

public class GapleTableTests
{
    /// <summary>
    /// Returns the newest clip name in the shared AudioSource's Played list. Last throws when
    /// nothing has played, so this is only read right after an action that makes a sound.
    /// </summary>
    static string LastSound() { return SoundManager.GetInstance().GetComponent<AudioSource>().Played.Last(); }

    [Fact]
    public void GapleLabelShowsItsKeyAndFollowsTheLanguage()
    {
        Scene.Clear();
        LocManager.GetInstance().SetLanguage(LanguageType.KEY_EN);
        var go = new GameObject("label");
        var text = go.AddComponent<Text>();
        var label = go.AddComponent<UGUIGame42LocText>();
        label.SetId(5);
        Assert.Equal("Table, speed\nFast    Normal", text.text);
        // No call on the label follows SetLanguage, because the label repaints itself whenever the
        // language changes.
        LocManager.GetInstance().SetLanguage(LanguageType.KEY_TH);
        Assert.Equal("โต๊ะ, ความเร็ว\nเร็ว    ปกติ", text.text);
        LocManager.GetInstance().SetLanguage(LanguageType.KEY_IN);
        label.ApplyType((Game42TextKey)2);
        Assert.Equal("Duduk cepat", text.text);
        // Id 99 has no text and GetText returns null for it. The label then shows an empty string
        // instead of keeping its old text.
        label.SetId(99);
        Assert.Equal(string.Empty, text.text);
        Assert.Null(Game42LocManager.GetInstance().GetText((Game42TextKey)99));
        Assert.Equal("Gaple", Game42LocManager.GetInstance().GetText((Game42TextKey)1));
        Assert.Equal("gaple_close", Game42LocManager.GetInstance().GetSoundName(Game42SoundKey.UICLOSE));
        Assert.Equal("xx", Game42LocManager.GetInstance().FindSoundName((Game42SoundKey)40));
        // LocManager is a process-wide singleton, so English is restored for the tests that
        // follow.
        LocManager.GetInstance().SetLanguage(LanguageType.KEY_EN);
    }

    [Fact]
    public void TileShowsItsPointsOneBased()
    {
        Scene.Clear();
        Scene.Build<UIGame42ResHelper>();
        var card = Scene.Build<UIGame42Card>();
        // 35 splits into halves 3 and 5, and each half picks sprite m_CardPoint(half - 1): 3 gives
        // m_CardPoint2 and 5 gives m_CardPoint4. The GameObject is also renamed to the value.
        card.SetValue(35);
        Image first = Find(card, "front/first").GetComponent<Image>(), second = Find(card, "front/second").GetComponent<Image>();
        Assert.Equal(("m_CardPoint2", "m_CardPoint4"), (first.sprite.name, second.sprite.name));
        Assert.Equal((35, 3, 5), (card.GetValue(), card.GetFirstHalf(), card.GetSecondHalf()));
        Assert.Equal("35", card.name);
        // Value 6 has a first half of 0, which leaves the first image without a sprite and
        // disabled. The second half, 6, maps to m_CardPoint5.
        card.SetCard(6);
        Assert.Null(first.sprite);
        Assert.False(first.enabled);
        Assert.Equal("m_CardPoint5", second.sprite.name);
        card.ShowBack();
        Assert.True(Find(card, "back").gameObject.activeSelf);
        Assert.False(Find(card, "front").gameObject.activeSelf);
        card.TurnFrontMask();
        Assert.True(Find(card, "front").gameObject.activeSelf && Find(card, "mask").gameObject.activeSelf);
        Assert.False(card.IsFront());
        Assert.True(UIGame42Card.IsPair(44));
        // GetHalves lists the ones digit first: 34 gives {4, 3}.
        Assert.Equal(new[] { 4, 3 }, UIGame42Card.GetHalves(34));
    }

    [Fact]
    public void HeaderShowsRoomBindAndCountsDown()
    {
        Scene.Clear();
        Scene.Build<UIGame42Root>();
        var header = Scene.Build<UIGame42ForUI>();
        // Room type 1 gives the prefix FAS, and the id is zero-padded to three digits.
        header.SetRoomId(1, "7");
        Assert.Equal("FAS 007", TextOf(header, "m_RoomIdTxtV"));
        header.SetBetPointNum(1000);
        Assert.Equal("<color=#ECABFFFF>Bind: </color>1,000", TextOf(header, "m_BindTxtH"));
        header.SetBaseLampNum(5);
        Assert.Equal("P : 5", TextOf(header, "m_PeriodeTxtH"));

        // The count is in milliseconds. 3000 runs three one-second steps that show in both the H
        // and V roots, and a step plays gaple_countdown. Both roots are hidden once the count
        // ends, by 3.5 s here.
        header.SetDoubleClickCountdownNum(3000);
        Assert.True(Find(header, "CountdownH").gameObject.activeSelf);
        // The first digit appears only after two frames.
        EngineHost.RunFrames(2);
        Assert.Equal("3", TextOf(header, "CountdownH/m_WaitCountdownTxtH"));
        EngineHost.RunSeconds(1f);
        Assert.Equal("2", TextOf(header, "CountdownH/m_WaitCountdownTxtH"));
        Assert.Equal("gaple_countdown", LastSound());
        EngineHost.RunSeconds(1.5f);
        Assert.Equal("1", TextOf(header, "CountdownV/m_WaitCountdownTxtV"));
        EngineHost.RunSeconds(1f);
        Assert.False(Find(header, "CountdownH").gameObject.activeSelf);
        Assert.False(Find(header, "CountdownV").gameObject.activeSelf);
    }

    [Fact]
    public void BatteryBarsFollowTheBattery()
    {
        Scene.Clear();
        SystemInfo.batteryLevel = 0.4f;
        var battery = Scene.Build<UIGame42ForUIBattery>();
        EngineHost.RunFrames(1);
        Assert.Equal(0.4f, Find(battery, "m_ImgPowerV").GetComponent<Image>().fillAmount);
        SystemInfo.batteryLevel = 0.3f;
        // The drop to 0.3 is still unseen after 30 s and is shown after 61 s in total. The bars
        // therefore poll on a period above 30 s and at most 61 s, and the H and V images follow
        // the same level.
        EngineHost.RunSeconds(30f);
        Assert.Equal(0.4f, Find(battery, "m_ImgPowerH").GetComponent<Image>().fillAmount);
        EngineHost.RunSeconds(31f);
        Assert.Equal(0.3f, Find(battery, "m_ImgPowerH").GetComponent<Image>().fillAmount);
        SystemInfo.batteryLevel = 1f;
    }

    [Fact]
    public void ProfilePageShowsPlayerSlidesInAndCloses()
    {
        Scene.Clear();
        Scene.Build<UIGame42Root>();
        UIGame42ProfilePage.Open(2, "Rina", 5000, 90000, true);
        var page = UIGame42ProfilePage._ptr;
        Assert.Equal(UIManager.UIGame42ProfilePage, UIManager.CurWindowState());
        Assert.Equal("head_2", Find(page, "m_HeadImgH").GetComponent<Image>().sprite.name);
        Assert.Equal(("Rina", "5,000", "90,000"), (TextOf(page, "m_PlayerNameTxtV"), TextOf(page, "m_CurChipsTxtH"), TextOf(page, "m_TotalChipsTxtV")));
        // With the last argument true, the current-chips block sits at x = -120.
        Assert.Equal(-120f, ((RectTransform)Find(page, "m_CurChipsRootV")).anchoredPosition.x);
        EngineHost.RunSeconds(0.7f);
        Assert.Equal(25f, ((RectTransform)Find(page, "m_RootH")).anchoredPosition.x, 3);
        Assert.Equal(1f, Find(page, "m_CloseMaskBtnH").GetComponent<Image>().color.a);

        // Closing plays gaple_close and destroys the page after its slide-out. Unity's overloaded
        // == makes the destroyed page compare equal to null, and the window state is cleared.
        Click(page, "m_CloseBtnV");
        Assert.Equal("gaple_close", LastSound());
        EngineHost.RunSeconds(0.6f);
        Assert.True(page == null);
        Assert.Null(UIManager.CurWindowState());

        // This calls Open during a running close, then Close, then Show. 0.8 s later the first
        // instance is still alive, still held in _ptr and fully slid in, so reopening reuses the
        // page instead of letting the close destroy it.
        UIGame42ProfilePage.Open(2, "Rina", 5000, 90000, true);
        page = UIGame42ProfilePage._ptr;
        Click(page, "m_CloseBtnH");
        EngineHost.RunSeconds(0.2f);
        UIGame42ProfilePage.Open(3, "Sari", 800, 0, false);
        UIGame42ProfilePage.Close();
        EngineHost.RunSeconds(0.2f);
        UIGame42ProfilePage.Show(3, "Sari", 800, 0, false);
        EngineHost.RunSeconds(0.8f);
        Assert.True(page != null && UIGame42ProfilePage._ptr == page);
        Assert.Equal(25f, ((RectTransform)Find(page, "m_RootH")).anchoredPosition.x, 3);
    }

    [Fact]
    public void QuickSeatShowsServerOptionsAndSearchesTheFilter()
    {
        using (var server = Scene.StartLoggedIn())
        {
            // The filter indices are static and outlive the page. Presetting them shows which ones
            // the server reply overrides: the player index becomes 2 and the speed index stays 1.
            UIQuickSeatPage.sTableLimitIndex = 0;
            UIQuickSeatPage.sPlayerLimitIndex = 0;
            UIQuickSeatPage.sSpeedLimitIndex = 1;
            UIGame42QuickSeatPage.ShowPage("42");
            var page = UIManager.ShowWindow(UIManager.UIGame42QuickSeatPage, false).GetComponent<UIGame42QuickSeatPage>();
            Assert.True(EngineHost.RunUntil(() => LobbyManager.GetInstance().GetQuickSeatInfo() != null, 5f));
            Assert.Equal(2, UIQuickSeatPage.sPlayerLimitIndex);
            Assert.Equal(1, UIQuickSeatPage.sSpeedLimitIndex);
            // Several option buttons are named "1". Picking the first one, a table option, sets
            // the table index to 1, resets player and speed to 0, and hides the second button.
            Button[] ones = page.GetComponentsInChildren<Button>(true).Where(b => b.name == "1").ToArray();
            Assert.True(ones[1].gameObject.activeSelf);
            Assert.True(ones[1].transform.Find("Image").gameObject.activeSelf);

            ones[0].onClick.Invoke();
            Assert.False(ones[1].gameObject.activeSelf);
            Assert.Equal(1, UIQuickSeatPage.sTableLimitIndex);
            Assert.Equal(0, UIQuickSeatPage.sPlayerLimitIndex);
            Assert.Equal(0, UIQuickSeatPage.sSpeedLimitIndex);

            UIGame42QuickSeatPage.ShowPage("42");
            Click(page, "m_SearchBtnH");
            Assert.False(Find(page, "m_SearchBtnV").GetComponent<Button>().enabled);
            Assert.True(EngineHost.RunUntil(() => server.Received.Any(r => r.cmd == (int)Cmd.CMD_Sent.CMD_QUICKSEAT_SEARCH), 5f));
            // A further info query after the search lets the Single check prove that the click
            // sent exactly one search. That search carries the current filter as roomType 3,
            // maxPlayer 2 and speed 0.
            LobbyManager.GetInstance().QueryQuickSeatInfo("42");
            Assert.True(EngineHost.RunUntil(() => server.Received.Last().cmd == (int)Cmd.CMD_Sent.CMD_QUICKSEAT_INFO, 5f));
            Assert.Single(server.Received, r => r.cmd == (int)Cmd.CMD_Sent.CMD_QUICKSEAT_SEARCH);
            var search = JsonUtility.FromJson<CS_CMD_QUICKSEAT_SEARCH>(server.Received.Last(r => r.cmd == (int)Cmd.CMD_Sent.CMD_QUICKSEAT_SEARCH).json);
            Assert.Equal(("42", 3, 2, 0), (search.gameid, search.roomType, search.maxPlayer, search.speed));
            // The search button, disabled at the click, is enabled again within 1.1 s.
            EngineHost.RunSeconds(1.1f);
            Assert.True(Find(page, "m_SearchBtnV").GetComponent<Button>().enabled);

            Click(page, "m_CloseBtnH");
            EngineHost.RunFrames(1);
            Assert.True(page == null);
        }
    }

    [Fact]
    public void RulePageTurnsPagesInBothOrientationsAndCloses()
    {
        Scene.Clear();
        UIGame42RulePage.PUSH();
        var page = UIManager.ShowWindow(UIManager.UIGame42RulePage, false).GetComponent<UIGame42RulePage>();
        EngineHost.RunSeconds(0.8f);
        Assert.Equal(0f, ((RectTransform)Find(page, "m_RootV")).anchoredPosition.y, 3);
        var viewH = Find(page, "m_ViewForDragon").GetComponent<Game17.ViewForDragons>();
        var viewV = Find(page, "m_ViewForDragonV").GetComponent<Game17.ViewForDragons>();
        // Next stops at the last page, so three clicks land on page 2.
        Click(viewH, "m_NextBtn");
        Click(viewH, "m_NextBtn");
        Click(viewH, "m_NextBtn");
        Assert.Equal(2, viewH.GetPage());
        Click(viewH, "m_PrevBtn");
        Assert.True(Find(viewH, "m_Pages1").gameObject.activeSelf);
        Assert.False(Find(viewH, "m_Pages0").gameObject.activeSelf);
        // The pictures button in the scroll view moves the vertical viewer to page 1.
        Click(page, "m_whirlScp/m_PicsBtn");
        Assert.Equal(1, viewV.GetPage());
        Assert.Equal(555, Find(page, "m_Root").GetComponent<Canvas>().sortingOrder);

        Click(page, "m_RuleCloseButtonV");
        EngineHost.RunSeconds(0.7f);
        Assert.True(page == null);
    }

    [Fact]
    public void GapleTakeCoinSitsDownWithTheChosenAmount()
    {
        using (var server = Scene.StartLoggedIn())
        {
            // The arguments are a default take-in of 10000, a minimum of 1000, a maximum of 20000,
            // room "gaple1", sit-down mode and chair 3. The bounds print abbreviated as 1K/20K.
            UIGame42TakeCoinPage.OpenPage(10000, 1000, 20000, "42", "gaple1", UIGame42TakeCoinPage.OPENTYPE_SITDOWN, 3);
            var page = UIManager.ShowWindow(UIManager.PageUI42TakeCoinPage, false).GetComponent<UIGame42TakeCoinPage>();
            EngineHost.RunFrames(1);
            Assert.Equal("10,000", TextOf(page, "mTakeMoneyText"));
            Assert.Equal("Min/Max: 1K/20K", TextOf(page, "mMinMaxText"));
            // An amount under the minimum is clamped up, so 50 becomes 1,000. Add then steps the
            // amount by 100.
            page.HandleInputOkBtn(50);
            Assert.Equal("1,000", TextOf(page, "mTakeMoneyText"));
            Click(page, "mAddBtn");
            Assert.Equal("1,100", TextOf(page, "mTakeMoneyText"));
            // Buy sends command 29 with chair 3, the room id and the chosen 1100, then closes the
            // page.
            Click(page, "mBuyBtn");
            Assert.True(EngineHost.RunUntil(() => server.Received.Any(r => r.cmd == 29), 5f));
            var sit = JsonUtility.FromJson<CS_CMD_ROOM_SITDOWN>(server.Received.Last(r => r.cmd == 29).json).body;
            Assert.Equal((3, "gaple1", 1100L), (sit.chair, sit.roomid, sit.takeInJetton));
            Assert.True(page == null);
        }
    }

    [Fact]
    public void RoomEntryShowsTheRoomAndPlayEntersIt()
    {
        using (var server = Scene.StartLoggedIn())
        {
            var item = Scene.Build<UIRoomGaplePageItem>();
            var room = new oneRoom { roomId = 12, blind = 1500, fast = true, playerCount = 2, playerIcon = new[] { 3, 4 }, playerName = new[] { "Ayu", "Budi" } };
            Assert.True(item.SetRoom(0, room));
            Assert.Equal(("12", "1,500"), (TextOf(item, "m_RoomIDTxt"), TextOf(item, "m_MinBetTxt")));
            Assert.True(Find(item, "m_FastGo").gameObject.activeSelf);
            Assert.True(Find(item, "m_PlayGo").gameObject.activeSelf);
            Assert.False(Find(item, "m_FullGo").gameObject.activeSelf);
            // Seats count from 0. Seat1 shows the second player's icon and name, and Seat2 stays
            // hidden because playerCount is 2.
            Assert.Equal("head_4", Find(item, "Seat1/Head").GetComponent<Image>().sprite.name);
            Assert.Equal("Budi", TextOf(item, "Seat1/Name"));
            Assert.False(Find(item, "Seat2").gameObject.activeSelf);
            room.playerCount = 4;
            // BindRoom with four players returns false and leaves the Play marker active.
            Assert.False(item.BindRoom(0, room));
            Assert.True(Find(item, "m_PlayGo").gameObject.activeSelf);

            EngineHost.RunFrames(1);
            // The callback receives room id 12, so 12 - 11 = 1 enters "gaple1", which the enter
            // data then confirms.
            item.onRoomEnterClick = id => LobbyManager.GetInstance().SendRoomEnter("42", "gaple" + (id - 11), 2000);
            Click(item, "m_PlayButton");
            Assert.Equal("SevenPoker_CLICK", LastSound());
            Assert.True(EngineHost.RunUntil(() => LobbyManager.GetInstance().GetEnterRoomData() != null, 5f));
            Assert.Equal("gaple1", LobbyManager.GetInstance().GetEnterRoomData().roomInfo.roomid);
        }
    }
}
