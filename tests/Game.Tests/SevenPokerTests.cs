using System.Linq;
using Game6;
using Game7;
using Poker7Proto;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Scene;
using Object = UnityEngine.Object;

public class SevenPokerTests
{
    /// <summary>
    /// Index 1 of the sound manager's sources is the one the chip payout sound is asserted on
    /// below.
    /// </summary>
    static AudioSource[] Audio() { return SoundManager.GetInstance().GetComponents<AudioSource>(); }

    /// <summary>
    /// Builds a wait-bet status whose player has the given credit and bet list; the cash field is
    /// fixed at 2000, which is why the score panel reads CASH: 2,000.
    /// </summary>
    static SC_SUBS_GAME_STATUS Status(long credit, params int[] bets)
    {
        return new SC_SUBS_GAME_STATUS { nowPlayer = new PlayerStatus { totalJetton = credit, betLists = bets, allPacketJetton = 2000 }, bBet = new[] { 100, 50 }, gameStatus = Game6State.enGameState_waitBet_3 };
    }

    /// <summary>
    /// Waits up to five seconds for the credit label to become non-empty, because the pushed status
    /// is applied asynchronously; callers can then read every panel label without waiting again.
    /// </summary>
    static UIGame6Chips Table(GameServerStandIn.GameServer server, long credit, params int[] bets)
    {
        var root = Scene.Build<UIGame6Root>();
        server.Push((int)Cmd.CMD_Sent.CMD_GAME6_STATUS, Status(credit, bets));
        var chips = Find(root, "mChips").GetComponent<UIGame6Chips>();
        Assert.True(EngineHost.RunUntil(() => TextOf(chips, "mTFCrditText/Value") != string.Empty, 5f));
        return chips;
    }

    static (int cmd, string json)[] Ops(GameServerStandIn.GameServer server)
    {
        return server.Received.Where(r => r.cmd == (int)Cmd.CMD_Sent.CMD_GAME6_OP).ToArray();
    }

    [Fact]
    public void ScorePanelShowsStatusPaysOutAndRunsTheJackpot()
    {
        using (var server = Scene.StartLoggedIn())
        {
            // Credit 10000 with bets 5 and 10; the jackpot rows then read 20 times the values 250
            // and 1 that Init alone shows in the next test.
            var chips = Table(server, 10000, 5, 10);
            Assert.Equal("10,000", TextOf(chips, "mTFCrditText/Value"));
            Assert.Equal("CREDIT:", TextOf(chips, "mTFCrditText"));
            Assert.Equal(("5", "10", ""), (TextOf(chips, "mChipsValueTexts0"), TextOf(chips, "mChipsValueTexts1"), TextOf(chips, "mChipsValueTexts2")));
            Assert.Equal("5,000", TextOf(chips, "mJackPotRoot/Row0/Value"));
            Assert.Equal("20", TextOf(chips, "mJackPotRoot/Row9/Value"));
            Assert.Equal("CASH: 2,000", TextOf(chips, "mCashText"));

            // EndOnlyWin returns the payout animation length. The credit counts up from 10,000 to
            // 10,500 over that time, so halfway it must sit strictly between the two, and the chip
            // sound stops once the count ends.
            float time = chips.EndOnlyWin(500, 5);
            Assert.Equal("SevenPoker_CHIPS_MOVETO_TABLE", Audio()[1].clip.name);
            Assert.True(Audio()[1].isPlaying);
            EngineHost.RunSeconds(time / 2);
            long midway = long.Parse(TextOf(chips, "mTFCrditText/Value").Replace(",", ""));
            Assert.InRange(midway, 10001, 10499);
            EngineHost.RunSeconds(time / 2 + 0.1f);
            Assert.Equal("10,500", TextOf(chips, "mTFCrditText/Value"));
            Assert.False(Audio()[1].isPlaying);

            // The completion callback fires only near the end of the full jackpot tween: it has
            // not fired 0.3 s before TWEEN_JAPPY_TIME_ALL and has fired by 0.3 s after it.
            // Afterwards row 0 is half masked and a jackpot_end operation reaches the server.
            bool sounded = false;
            chips.PlayJappyBonus(UIGame6Chips.enJoppyType.AcePair, UIGame6Chips.enJoppyType.RoyalFlush, 3000, () => sounded = true);
            EngineHost.RunSeconds(UIGame6Config.TWEEN_JAPPY_TIME_ALL - 0.3f);
            Assert.False(sounded);
            EngineHost.RunSeconds(0.6f);
            Assert.True(sounded);
            Assert.Equal(0.5f, Find(chips, "mJackPotRoot/Row0/Mask").GetComponent<Image>().color.a);
            Assert.True(EngineHost.RunUntil(() => Ops(server).Any(r => r.json.Contains("jackpot_end")), 5f));
        }
    }

    [Fact]
    public void JackpotRowsFollowTheBets()
    {
        // Runs without a server: Init alone fills the jackpot rows with the unscaled payouts.
        Scene.Clear();
        var root = Scene.Build<UIGame6Root>();
        var chips = Find(root, "mChips").GetComponent<UIGame6Chips>();
        chips.Init();
        Assert.Equal("250", TextOf(chips, "mJackPotRoot/Row0/Value"));
        Assert.Equal("1", TextOf(chips, "mJackPotRoot/Row9/Value"));
        chips.SetChipsCount(Game6State.enGameState_waitBet_2, false, new[] { 3, 4 });
        // With bets 3 and 4 each row becomes eight times its base payout. The rows are read from
        // the end of JAPPY_BASE_PAYOUT and formatted with invariant thousands separators.
        Assert.Equal(UIGame6Config.JAPPY_BASE_PAYOUT.Reverse().Take(10).Select(v => (v * 8).ToString("N0", System.Globalization.CultureInfo.InvariantCulture)),
            Enumerable.Range(0, 10).Select(i => TextOf(chips, "mJackPotRoot/Row" + i + "/Value")));
        // Value 12 shows as the letter Q on the FUL label.
        chips.SetFulShow(12);
        Assert.Equal("FUL Q", TextOf(chips, "mTFFULText"));
    }

    [Fact]
    public void ButtonBarReachesTheRootAndRefusesBetsWithoutChips()
    {
        using (var server = Scene.StartLoggedIn())
        {
            // Credit 100 is enough for the bet sent below, so every button click produces an
            // operation.
            Table(server, 100);
            var bar = Scene.Build<UIGame6UserBar>();
            EngineHost.RunFrames(1);
            bar.Init(UIGame6Root.OpState.Player);
            bar.ShowBFButton();
            // Each click maps to one op:count pair asserted below: bet 5 and fold 1, with the
            // convert and coin-out buttons sent as coin 1 and coin 2.
            Click(bar, "mBetButton");
            Click(bar, "mFoldButton");
            Click(bar, "mConvertButton");
            Click(bar, "mCoinOutButton");
            // ShowFulButton is called twice, yet the click still yields a single full:0 operation.
            bar.ShowFulButton(true);
            bar.ShowFulButton(true);
            Click(bar, "mFullHouseBtn");
            // ShowSaveButton relabels the bet button SAVE and turns its click into a save
            // operation.
            bar.ShowSaveButton();
            Assert.Equal("SAVE", TextOf(bar, "mBetButton/Text"));
            Click(bar, "mBetButton");
            Click(bar, "mCashRefreshButton");
            Assert.True(EngineHost.RunUntil(() => Ops(server).Length == 7, 5f));
            Assert.Equal(new[] { "bet:5", "fold:1", "coin:1", "coin:2", "full:0", "save:0", "refresh:0" },
                Ops(server).Select(r => JsonUtility.FromJson<CS_GAME6_OP>(r.json)).Select(o => o.op + ":" + o.count));
            var chips = Object.FindObjectOfType<UIGame6Chips>();
            // The credit label later reads 100,000; only after that is a new status with credit 3
            // pushed.
            Assert.True(EngineHost.RunUntil(() => TextOf(chips, "mTFCrditText/Value") == "100,000", 5f));

            // With credit 3, a bet click shows the Not enough chips tip and sends nothing; waiting
            // half a second confirms the count stays at seven.
            server.Push((int)Cmd.CMD_Sent.CMD_GAME6_STATUS, Status(3));
            Assert.True(EngineHost.RunUntil(() => TextOf(chips, "mTFCrditText/Value") == "3", 5f));
            bar.ShowBFButton();
            Click(bar, "mBetButton");
            Assert.Equal("Not enough chips", TextOf(UIManager.ShowWindow(UIManager.GetTipsWindow(), false).GetComponent<UITipsPage>(), "mContentText"));
            EngineHost.RunSeconds(0.5f);
            Assert.Equal(7, Ops(server).Length);
        }
    }

    [Fact]
    public void WatcherBarHidesThePlayButtons()
    {
        // Watcher mode hides the bet, coin and cash controls. Re-initialising as Player shows the
        // fold button again, so Init sets visibility in both directions.
        Scene.Clear();
        Scene.Build<UIGame6Root>();
        var bar = Scene.Build<UIGame6UserBar>();
        EngineHost.RunFrames(1);
        bar.Init(UIGame6Root.OpState.Watcher);
        Assert.False(Find(bar, "mBetButton").gameObject.activeSelf);
        Assert.False(Find(bar, "mCoinBtnRoot").gameObject.activeSelf);
        Assert.False(Find(bar, "mCashText").gameObject.activeSelf);
        bar.Init(UIGame6Root.OpState.Player);
        Assert.True(Find(bar, "mFoldButton").gameObject.activeSelf);
    }

    [Fact]
    public void DataPanelSwitchesPagesAndHistoryAsksForDetails()
    {
        using (var server = Scene.StartLoggedIn())
        {
            // Shows, hides and special-opens pages, then fills the limit and history pages and
            // checks the detail request that a history row sends.
            Scene.Build<UIGame7Root>();
            var panel = Scene.Build<UIGame7DataBase>();
            panel.MyStart();
            // ShowDataPage returns true when it opens a page and false when the same page is asked
            // for again, which closes it; CurPageIsHistory reflects which page is open.
            Assert.True(panel.ShowDataPage(UIGame7DataBase.enDataPageType.Payout, true));
            Assert.True(Find(panel, "Payout").gameObject.activeSelf);
            Assert.True(panel.ShowDataPage(UIGame7DataBase.enDataPageType.History, true));
            Assert.False(Find(panel, "Payout").gameObject.activeSelf);
            Assert.True(panel.CurPageIsHistory);
            Assert.False(panel.ShowDataPage(UIGame7DataBase.enDataPageType.History, true));
            Assert.False(Find(panel, "History").gameObject.activeSelf);
            // SpecialOpen accepts the limit page here but refuses the payout page.
            Assert.True(panel.SpecialOpen(UIGame7DataBase.enDataPageType.Limit));
            Assert.False(panel.SpecialOpen(UIGame7DataBase.enDataPageType.Payout));

            panel.SetData(UIGame7DataBase.enDataPageType.Limit, new long[] { 1000, 250000 });
            Assert.Equal("250,000", TextOf(panel, "Limit/mValueTexts1"));
            // A history entry without isAdd starts a new list and one with isAdd appends to it;
            // the entry with an empty periode adds no row, leaving two.
            panel.SetData(UIGame7DataBase.enDataPageType.History, new HistoryData { game = "4D", periode = "1203", type = "BIG", amount = 12000, balance = 88000, roomId = 7 });
            panel.SetData(UIGame7DataBase.enDataPageType.History, new HistoryData { isAdd = true, game = "3D", periode = "1204", type = "SMALL", amount = 500, balance = 87500, roomId = 9 });
            panel.SetData(UIGame7DataBase.enDataPageType.History, new HistoryData { isAdd = true, game = "2D", periode = "", roomId = 9 });
            Transform content = Find(panel, "History/ScrollV/Viewport/ContentV");
            Assert.Equal(2, content.childCount);
            Text[] row = content.GetChild(1).GetComponentsInChildren<Text>(true);
            // Amount and balance are formatted with separators, while the type text carries a
            // Xiahuaxian child.
            Assert.Equal(new[] { "3D", "1204", "SMALL", "500", "87,500" }, row.Take(5).Select(t => t.text));
            Assert.NotNull(row[2].transform.Find("Xiahuaxian"));
            // Clicking a row sends a history-detail request whose periode is the row's text as a
            // number, 1204, together with the row's type and room id.
            content.GetChild(1).GetComponent<Button>().onClick.Invoke();
            Assert.True(EngineHost.RunUntil(() => server.Received.Any(r => r.cmd == (int)Cmd.CMD_Sent.CMD_GAME7_HISTORY_DETAIL), 5f));
            var detail = JsonUtility.FromJson<CS_GAME7_HISTORY_DETAIL>(server.Received.Last(r => r.cmd == (int)Cmd.CMD_Sent.CMD_GAME7_HISTORY_DETAIL).json);
            Assert.Equal((1204, "SMALL", 9), (detail.periode, detail.type, detail.roomId));

            // A non-add entry replaces the list; one frame later only its row remains.
            panel.SetData(UIGame7DataBase.enDataPageType.History, new HistoryData { game = "4D", periode = "1300", type = "BIG", roomId = 1 });
            EngineHost.RunFrames(1);
            Assert.Equal(1, content.childCount);
        }
    }
}
