using ClientProto;
using TexaspokerProto;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Scene;

public class TexasSeatTests
{
    /// <summary>
    /// Chair 2, jetton 8000 and icon 4, which the game test expects to see as 8,000 and head_4.
    /// </summary>
    static RoomMember Member() { return new RoomMember { id = "7", name = "Dewi", jetton = 8000, chair = 2, icon = "4" }; }

    static GameServerStandIn.GameServer Table()
    {
        var server = Scene.StartLoggedIn();
        LobbyManager.GetInstance().SendRoomEnter("4", "room1", 0);
        Assert.True(EngineHost.RunUntil(() => LobbyManager.GetInstance().GetEnterRoomData() != null, 5f));
        Scene.Build<UIGame4Root>();
        return server;
    }

    static UIGame4Player Seat(EnPlayerMode mode)
    {
        var seat = Scene.Build<UIGame4Player>();
        seat.SetMode(mode, true);
        return seat;
    }

    [Fact]
    public void GameSeatShowsPlayerCardsBetsTimerAndWin()
    {
        using (Table())
        {
            var seat = Seat(EnPlayerMode.enPlayerMode_Game);
            // SetData shows the game sub-view for game mode and fills the name, chips and head
            // sprite from the member.
            seat.SetData(Member(), 2, "room1");
            var view = Find(seat, "mUIGame4PlayerPokerGame").GetComponent<UIGame4PlayerPoker>();
            Assert.True(Shown(seat, "mUIGame4PlayerPokerGame"));
            Assert.False(Shown(seat, "mUIGame4PlayerPokerWatch"));
            Assert.Equal(("Dewi", "8,000"), (TextOf(view, "mNickName"), TextOf(view, "mChipsText")));
            Assert.Equal("head_4", Find(view, "mHeadImage").GetComponent<Image>().sprite.name);
            Assert.Equal("7", seat.GetID());
            var account = LoginManager.GetInstance().GetOwnerAccount();
            // Clicking the own seat's head opens the profile page showing the account's coin, not
            // the seat's jetton of 600. Clicking another seat's head refills the page with that
            // member's name and chips.
            var own = Seat(EnPlayerMode.enPlayerMode_Game);
            own.SetData(new RoomMember { id = account.id, name = account.name, jetton = 600, chair = 0 }, 0, "room1");
            Click(own, "mUIGame4PlayerPokerGame/mHeadButton");
            var profile = RoyalFlushPokerRenretec.GetMyProFilePage().transform;
            Assert.Equal(TextUtility.FormatNumber(account.coin), profile.Find("mChipsText").GetComponent<Text>().text);
            Click(view, "mHeadButton");
            Assert.Equal(("Dewi", "8,000"), (profile.Find("mNameText").GetComponent<Text>().text, profile.Find("mChipsText").GetComponent<Text>().text));

            // Hole cards 12 and 25 shown face up: slot 1 shows card_25.
            seat.HandCardTop(new[] { 12, 25 });
            Assert.Equal("card_25", Find(view, "mOpenPokerArray1").GetComponent<Image>().sprite.name);
            Assert.True(Shown(view, "mOpenPokerArray0"));
            var other = Seat(EnPlayerMode.enPlayerMode_Game);
            other.SetData(new RoomMember { id = "8", name = "Eko", jetton = 900, chair = 3 }, 3, "room1");
            // Dealing to another seat shows card backs at full scale after half a second, while
            // its face-up slots stay hidden.
            other.StartOutCards();
            EngineHost.RunSeconds(0.5f);
            var otherView = Find(other, "mUIGame4PlayerPokerGame");
            Assert.Equal("card_back", otherView.Find("mSendCardAnimation/mCards1").GetComponent<Image>().sprite.name);
            Assert.Equal(1f, otherView.Find("mSendCardAnimation/mCards1").localScale.x);
            Assert.False(otherView.Find("mOpenPokerArray0").gameObject.activeSelf);

            // A bet of 300 and a raise of 200 add up to a turn total of 500, shown with the
            // mBetSprites1 chip image.
            seat.AddTurnChips(enTPBetState.enTPBetState_BET, 300);
            seat.AddTurnChips(enTPBetState.enTPBetState_RAISE, 200);
            Assert.Equal(500, seat.GetTurnChip());
            Assert.Equal("500", TextOf(view, "mPlayerChip/mChipText"));
            Assert.Equal("mBetSprites1", Find(view, "mPlayerChip/mChipImage").GetComponent<Image>().sprite.name);
            // SetTurnChips sets the seat's chips, which GetChips reads back.
            seat.SetTurnChips(7500);
            Assert.Equal(7500, seat.GetChips());

            // A 10-second countdown on a playing seat reads 6 after 4 s and hides once the 10 s
            // have elapsed.
            seat.SetIsPlaying(true);
            seat.NotifyActivePlayer(10);
            Assert.Equal("10", TextOf(view, "mTimeCutdown/mTimeText"));
            EngineHost.RunSeconds(4f);
            Assert.Equal("6", TextOf(view, "mTimeCutdown/mTimeText"));
            EngineHost.RunSeconds(6.5f);
            Assert.False(Shown(view, "mTimeCutdown"));

            // TurnShowPair highlights only hole card 12, the one in the passed list.
            seat.ShowHandCards(new[] { 12, 25 }, false);
            seat.TurnShowPair(new CmpPlayer { cardList = new[] { 12, 30, 31, 32, 33 }, holeCards = new[] { 12, 25 } }, new[] { 12 });
            Assert.True(Shown(view, "mUnOpenPokerArray0/SelectPoker"));
            Assert.False(Shown(view, "mUnOpenPokerArray1/SelectPoker"));
            // The win panel shows at once. After 1.1 s the chips rise from 7,500 to 9,300, and 0.5
            // s later the fee label reads 200, so the 1,800 gain plus the fee equals the 2,000
            // argument.
            seat.ShowWinOrLose(1000, 10, 2000);
            Assert.True(Shown(view, "mPlayerResult/mWinRoot"));
            EngineHost.RunSeconds(1.1f);
            Assert.Equal("9,300", TextOf(view, "mChipsText"));
            EngineHost.RunSeconds(0.5f);
            Assert.Equal("Fee 200", TextOf(view, "mCardTypeAndFee"));
        }
    }

    [Fact]
    public void WatchSeatTakesTheCallsAndSwitchingModeClearsTheSeat()
    {
        using (Table())
        {
            var seat = Seat(EnPlayerMode.enPlayerMode_Watch);
            seat.SetData(Member(), 2, "room1");
            var watch = Find(seat, "mUIGame4PlayerPokerWatch").GetComponent<UIGame4PlayerPoker>();
            Assert.True(Shown(seat, "mUIGame4PlayerPokerWatch"));
            Assert.False(Shown(seat, "mUIGame4PlayerPokerGame"));
            // The watch view shortens the two-word name to its first word here.
            seat.SetName("Dewi Ayu", 0);
            Assert.Equal("Dewi", TextOf(watch, "mNickName"));
            // Bets update the watch sub-view's chip labels the same way they do in game mode.
            seat.SetTurnChips(0);
            Assert.Equal("0", TextOf(watch, "mChipsText"));
            seat.AddTurnChips(enTPBetState.enTPBetState_CALL, 100);
            Assert.Equal("100", TextOf(watch, "mPlayerChip/mChipText"));

            // Switching mode clears the member: the ID becomes empty and the turn chips reset to
            // 0.
            seat.SetMode(EnPlayerMode.enPlayerMode_Game, true);
            Assert.Equal(string.Empty, seat.GetID());
            Assert.Equal(0, seat.GetTurnChip());
        }
    }

    [Fact]
    public void SitDownOpensTakeCoinWithRoomLimitsOrRefusesPoorPlayers()
    {
        using (var server = Table())
        {
            var seat = Seat(EnPlayerMode.enPlayerMode_Watch);
            // A null member leaves the chair empty, which shows the sit-down root with its arrow.
            seat.SetData(null, 3, "room1");
            Assert.True(Shown(seat, "mSitdownRootObj"));
            Assert.True(Shown(seat, "mSitdownRootObj/jiantou"));
            // Clicking sit-down opens the take-coin window with the room's limits and sends
            // OPEN_INPUT_MONEY for seat 3.
            Find(seat, "mSitdownButton").GetComponent<Button>().onClick.Invoke();
            Assert.Equal(UIManager.GetTakeCoinWindow(), UIManager.CurWindowState());
            var page = UIManager.ShowWindow(UIManager.GetTakeCoinWindow(), false).GetComponent<UITakeCoinPage>();
            Assert.Equal("Min/Max: 100/5K", TextOf(page, "mMinMaxText"));
            Assert.Equal("5,000", TextOf(page, "mTakeMoneyText"));
            Assert.True(EngineHost.RunUntil(() => server.Received.Exists(r => r.cmd == (int)Cmd.CMD_Sent.OPEN_INPUT_MONEY && r.json.Contains("\"sitNum\":3")), 5f));
            UIManager.ClosePage(page.gameObject);
            EngineHost.RunFrames(1);

            // With coin 100, equal to the room minimum, the click opens no window.
            LoginManager.GetInstance().GetOwnerAccount().coin = 100;
            Find(seat, "mSitdownButton").GetComponent<Button>().onClick.Invoke();
            Assert.Null(UIManager.CurWindowState());

            // With 99 coins the arrow is hidden, and the click shows the not-enough-coins tip
            // instead.
            LoginManager.GetInstance().GetOwnerAccount().coin = 99;
            seat.ShowSitdownRootObj();
            Assert.False(Shown(seat, "mSitdownRootObj/jiantou"));
            Find(seat, "mSitdownButton").GetComponent<Button>().onClick.Invoke();
            Assert.Equal(UIManager.GetTipsWindow(), UIManager.CurWindowState());
            Assert.Equal("Not enough coins to sit down", TextOf(UIManager.ShowWindow(UIManager.GetTipsWindow(), false).GetComponent<UITipsPage>(), "mContentText"));
        }
    }
}
