using System.Linq;
using Game17;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Scene;
using static Dragons5Proto;

public class DragonSlotTests
{
    /// <summary>
    /// Keeps only game messages, decodes each JSON envelope and returns those whose subCmd matches.
    /// The sub-message itself stays JSON in body.
    /// </summary>
    static CS_GAME_MESSAGE[] Sent(GameServerStandIn.GameServer server, int subCmd)
    {
        return server.Received.Where(r => r.cmd == (int)Cmd.CMD_Sent.CMD_GAME_MESSAGE)
            .Select(r => JsonUtility.FromJson<CS_GAME_MESSAGE>(r.json)).Where(m => m.subCmd == subCmd).ToArray();
    }

    /// <summary>
    /// Runs one frame so the root can set up before the room-enter request is sent. It then waits
    /// up to 5 seconds for the state machine to reach CStateGame.
    /// </summary>
    static UIGame17Root Enter(GameServerStandIn.GameServer server)
    {
        var root = Scene.Build<UIGame17Root>();
        EngineHost.RunFrames(1);
        LobbyManager.GetInstance().SendRoomEnter("17", "dragon1", 0);
        Assert.True(EngineHost.RunUntil(() => StateMachine.curState == "CStateGame", 5f));
        return root;
    }

    [Fact]
    public void SpinSendsTheBetAndTheReplySettlesReelsWinAndBalance()
    {
        using (var server = Scene.StartLoggedIn())
        {
            server.NextWin = 5000;
            var root = Enter(server);
            Assert.Equal("1 x 30", TextOf(root, "m_GameTextScp/mBetText"));
            Assert.Equal("30", TextOf(root, "m_GameTextScp/mTotalBetText"));
            Assert.Equal("1,000", TextOf(root, "m_PlayerInfoScp/mBalanceText"));
            Assert.Equal("500,000", TextOf(root, "m_JackpotScp/mPoolTexts0"));

            Click(root, "m_SpinButton/mButton");
            Assert.True(EngineHost.RunUntil(() => Sent(server, SUB_GAME_START).Length == 1, 5f));
            var start = JsonUtility.FromJson<CS_SUBS_GAME_START>(Sent(server, SUB_GAME_START)[0].body);
            // LineCount 30 matches the "1 x 30" bet text. A manual spin is sent with bIsAuto
            // false.
            Assert.Equal((30, 10, false), (start.LineCount, start.iBet, start.bIsAuto));
            Assert.True(EngineHost.RunUntil(() => TextOf(root, "m_GameTextScp/mWinText") == "50", 5f));
            // Worked balance: 1,000 shown, minus the 30 bet, plus the 50 win (NextWin 5000 raw)
            // gives 1,020.
            Assert.Equal("1,020", TextOf(root, "m_PlayerInfoScp/mBalanceText"));
            Assert.Equal("symbol_2", Find(root, "m_ScrollWhirlScp/mSymbols1").GetComponent<Image>().sprite.name);
            Assert.Equal(UIGame17ScrollWhirlScp.ScrollState.Settlement, Find(root, "m_ScrollWhirlScp").GetComponent<UIGame17ScrollWhirlScp>().GetState());
        }
    }

    static bool Settled(UIGame17Root root)
    {
        return Find(root, "m_ScrollWhirlScp").GetComponent<UIGame17ScrollWhirlScp>().GetState() == UIGame17ScrollWhirlScp.ScrollState.Settlement;
    }

    [Fact]
    public void AutoRunsItsSpinsTwiceAfterAManualSpin()
    {
        using (var server = Scene.StartLoggedIn())
        {
            // Each auto run is expected to send three starts. After the one manual spin, the
            // totals reach 1 + 3 = 4 and then 1 + 6 = 7.
            server.AutoTimes = 3;
            var root = Enter(server);
            Click(root, "m_SpinButton/mButton");
            // Auto is disabled while the manual spin is in progress and is enabled again only once
            // the reels settle.
            Assert.False(Find(root, "m_GameButtonScp/mAutoButton").GetComponent<Button>().interactable);
            Assert.True(EngineHost.RunUntil(() => Sent(server, SUB_GAME_START).Length == 1 && TextOf(root, "m_GameTextScp/mWinText") != "" && Settled(root), 5f));
            Assert.True(Find(root, "m_GameButtonScp/mAutoButton").GetComponent<Button>().interactable);
            for (int run = 1; run <= 2; run++)
            {
                Click(root, "m_GameButtonScp/mAutoButton");
                Assert.True(EngineHost.RunUntil(() => TextOf(root, "m_GameButtonScp/mAutoTimesText") == "3", 5f));
                Assert.True(EngineHost.RunUntil(() => Sent(server, SUB_GAME_START).Length == 1 + 3 * run && TextOf(root, "m_GameButtonScp/mAutoTimesText") == "" && Settled(root), 30f));
            }
            EngineHost.RunSeconds(5f);
            // Five more seconds with no click must not send further starts, so the total stays at
            // 7.
            Assert.Equal(7, Sent(server, SUB_GAME_START).Length);
            Assert.True(Sent(server, SUB_GAME_START).Skip(1).All(m => JsonUtility.FromJson<CS_SUBS_GAME_START>(m.body).bIsAuto));
            // Seven spins at 3000 raw with no win: (100000 - 21000) / 100 = 790, shown as "790".
            Assert.Equal(((100000 - 7 * 3000) / 100).ToString("N0", System.Globalization.CultureInfo.InvariantCulture), TextOf(root, "m_PlayerInfoScp/mBalanceText"));
        }
    }

    [Fact]
    public void DragonAndGambleButtonsReachTheServer()
    {
        using (var server = Scene.StartLoggedIn())
        {
            server.NextWin = 7500;
            var root = Enter(server);
            Click(root, "m_JackpotScp/mDragonButtons3");
            Assert.True(EngineHost.RunUntil(() => Find(root, "m_JackpotScp/mDragonImages3").GetComponent<Image>().sprite?.name == "dragon_1", 5f));
            Click(root, "m_JackpotScpV/mDragonButtons1");
            Assert.True(EngineHost.RunUntil(() => Find(root, "m_JackpotScp/mDragonImages1").GetComponent<Image>().sprite?.name == "dragon_1", 5f));
            // The landscape panel's button 3 and then the vertical panel's button 1 are expected
            // as (dragonSeqIndex, posX) pairs (0, 3) and (1, 1). Both turned dragons show on the
            // landscape images.
            Assert.Equal(new[] { (0, 3), (1, 1) }, Sent(server, SUB_TURNOVER_DRAGON)
                .Select(m => JsonUtility.FromJson<CS_SUBS_GAME_JACKPOT_TURNOVER_DRAGON>(m.body)).Select(t => (t.dragonSeqIndex, t.posX)));

            Click(root, "m_SpinButton/mButton");
            Assert.True(EngineHost.RunUntil(() => TextOf(root, "m_GameTextScp/mWinText") == "75", 5f));
            Click(root, "m_GambleScp/mGambleButton");
            Assert.True(EngineHost.RunUntil(() => TextOf(root, "m_GambleScp/mAmountText") == "75", 5f));
            // With a win of 75, the suit and colour gamble offers show 300 and 150, which are four
            // times and twice the amount.
            Assert.Equal(("300", "150", "75"), (TextOf(root, "m_GambleScp/mSuitText"), TextOf(root, "m_GambleScp/mColorText"), TextOf(root, "m_PlayerInfoScp/mGambleText")));
            // 1,000 minus the 30 bet plus the 75 win gives 1,045. The gamble screen leaves the
            // balance unchanged.
            Assert.Equal("1,045", TextOf(root, "m_PlayerInfoScp/mBalanceText"));
        }
    }

    [Fact]
    public void SpinWithoutCoinsShowsTheTipAndSendsNothing()
    {
        // A start coin of 1000 raw shows as 10, which is below the 30 bet, so the spin must stop
        // at the tip without sending anything.
        using (var server = new GameServerStandIn.GameServer { StartCoin = 1000 })
        {
            Scene.Clear();
            System.Environment.SetEnvironmentVariable("SERVER_LIST_URL", server.ServerListUrl);
            Scene.Build<Boot>();
            EngineHost.RunFrames(1);
            // This test builds Boot itself rather than using StartLoggedIn, so it waits for
            // CStateHome before entering the room.
            Assert.True(EngineHost.RunUntil(() => StateMachine.curState == "CStateHome", 10f));
            var root = Enter(server);
            Click(root, "m_SpinButton/mButton");
            Assert.Equal("Not enough coins", TextOf(UIManager.ShowWindow(UIManager.GetTipsWindow(), false).GetComponent<UITipsPage>(), "mContentText"));
            EngineHost.RunSeconds(0.5f);
            Assert.Empty(Sent(server, SUB_GAME_START));
        }
    }

    [Fact]
    public void ReplyOutOfSequenceReconnectsThenSpinsAndFreeSpinsAreAnswered()
    {
        using (var server = Scene.StartLoggedIn())
        {
            var root = Enter(server);
            int accepted = server.Accepted;
            // Pushes a start reply with sequence 5 that no spin asked for.
            server.Push((int)Cmd.CMD_Sent.CMD_GAME_MESSAGE, new SC_GAME_MESSAGE { subCmd = SUB_GAME_START, sequence = 5, body = JsonUtility.ToJson(new SC_SUBS_GAME_START { symbols = new int[15], curJetton = 1 }) });
            // A condition that never holds simply runs 0.5 seconds of frames.
            EngineHost.RunUntil(() => false, 0.5f);
            Assert.Equal("1,000", TextOf(root, "m_PlayerInfoScp/mBalanceText"));
            Assert.True(Settled(root));
            // The out-of-sequence reply must leave the balance and reels alone, and it makes the
            // client reconnect once, which shows as Accepted rising by one.
            Assert.True(EngineHost.RunUntil(() => server.Accepted == accepted + 1, 5f));

            server.Push((int)Cmd.CMD_Sent.CMD_GAME_MESSAGE, new SC_GAME_MESSAGE { subCmd = SUB_JACKPOT_POOL, body = JsonUtility.ToJson(new SC_SUBS_UPDATE_JACKPOT_POOL { GrandScore = 9, MajorScore = 8, MinorScore = 7, MiniScore = 6 }) });
            Assert.True(EngineHost.RunUntil(() => TextOf(root, "m_JackpotScpV/mPoolTexts3") == "6", 5f));
            // Grand, Major, Minor and Mini map to pool texts 0 to 3 on both the landscape and
            // vertical panels.
            Assert.Equal(new[] { "9", "8", "7", "6" }, Enumerable.Range(0, 4).Select(i => TextOf(root, "m_JackpotScp/mPoolTexts" + i)));

            Click(root, "m_SpinButton/mButton");
            // No win is set, so 1,000 - 30 = 970.
            Assert.True(EngineHost.RunUntil(() => TextOf(root, "m_PlayerInfoScp/mBalanceText") == "970" && Settled(root), 5f));

            server.NextWin = 2000;
            server.Push((int)Cmd.CMD_Sent.CMD_GAME_MESSAGE, new SC_GAME_MESSAGE { subCmd = SUB_SMALLGAME_SELECT_DRAGON, body = JsonUtility.ToJson(new SC_SUBS_GAME_SMALLGAME_SELECT_DRAGON { rmaindSelectDragonTimes = 3, iBet = 10, curTotalFreeTimes = 3 }) });
            Assert.True(EngineHost.RunUntil(() => Shown(root, "m_SelectDragonPage"), 5f));
            Click(root, "m_SelectDragonPage/mDragonButtons2");
            // Picking dragon 2 is expected to lead to three more starts (4 in all). Each free spin
            // wins 2000 raw (20), giving a total of 60.
            Assert.True(EngineHost.RunUntil(() => Sent(server, SUB_GAME_START).Length == 4 && TextOf(root, "m_GameTextScp/mWinText") == "60", 30f));
            // 970 + 60 = 1,030, so the free spins are expected to deduct no bet.
            Assert.Equal("1,030", TextOf(root, "m_PlayerInfoScp/mBalanceText"));
            Assert.Equal(2, JsonUtility.FromJson<CS_SUBS_SELECT_DRAGON>(Sent(server, SUB_SELECT_DRAGON)[0].body).dragon);
        }
    }

    [Fact]
    public void EscapeAsksToLeaveAndOkLeavesToHome()
    {
        using (var server = Scene.StartLoggedIn())
        {
            var root = Enter(server);
            EngineHost.PressKey(KeyCode.Escape);
            EngineHost.RunFrames(1);
            Assert.Equal(UIManager.GetMessageBoxWindow(), UIManager.CurWindowState());
            var box = UIManager.ShowWindow(UIManager.GetMessageBoxWindow(), false).GetComponent<UIMessageBoxPage>();
            Assert.Equal(("Notice", "Leave the game?"), (TextOf(box, "mTitleText"), TextOf(box, "mContentText")));
            Click(box, "mCancelButton");
            EngineHost.RunFrames(1);
            // Compares with == so that a destroyed page counts as null, as Unity objects do after
            // Destroy.
            Assert.True(box == null);
            Assert.Equal("CStateGame", StateMachine.curState);

            EngineHost.PressKey(KeyCode.Escape);
            EngineHost.RunFrames(1);
            Click(UIManager.ShowWindow(UIManager.GetMessageBoxWindow(), false).GetComponent<UIMessageBoxPage>(), "mOkButton");
            EngineHost.RunFrames(2);
            Assert.Equal("CStateHome", StateMachine.curState);
            // Leaving must also send the leave command to the server, not only switch the local
            // state to CStateHome.
            Assert.True(EngineHost.RunUntil(() => server.Received.Any(r => r.cmd == (int)Cmd.CMD_Sent.CMD_LEAVE_GAME), 5f));
        }
    }
}
