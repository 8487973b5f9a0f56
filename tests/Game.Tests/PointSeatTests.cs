/*
 * Checks the seat widget of the point game "4" table. A seat built in game or watch mode shows one
 * of two views and renders a member, cards, bets and results. An empty seat offers sit-down and
 * invite. Every test first enters "room1" through Table, which then builds RootForPointGame, and
 * the using block disposes the server afterwards.
 */
using System.Linq;
using ClientProto;
using PointGame;
using TexaspokerProto;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Scene;

public class PointSeatTests
{
    /// <summary>
    /// Logs in, enters "room1" of game "4", waits up to 5 s for the enter data and then builds the
    /// table root. The caller owns the returned server.
    /// </summary>
    static GameServerStandIn.GameServer Table()
    {
        var server = Scene.StartLoggedIn();
        LobbyManager.GetInstance().SendRoomEnter("4", "room1", 0);
        Assert.True(EngineHost.RunUntil(() => LobbyManager.GetInstance().GetEnterRoomData() != null, 5f));
        Scene.Build<RootForPointGame>();
        return server;
    }

    /// <summary>
    /// Names the seat PlayerInfo_0 (n) with the given index, then sets its mode, which chooses the
    /// game or watch view.
    /// </summary>
    static UIPointPlayer Seat(EnPlayerMode mode, int index)
    {
        var seat = Scene.Build<UIPointPlayer>();
        seat.name = "PlayerInfo_0 (" + index + ")";
        seat.SetMode(mode, true);
        return seat;
    }

    [Fact]
    public void GameSeatShowsMemberCardsBetAndWin()
    {
        using (Table())
        {
            var seat = Seat(EnPlayerMode.enPlayerMode_Game, 0);
            seat.SetPlayer(new RoomMember { id = "5", name = "Fajar", jetton = 6000, chair = 0, icon = "2" }, 0, "room1");
            var view = Find(seat, "mUIGame4PlayerPokerGame").GetComponent<UIPointPlayerPoker>();
            Assert.Equal(("Fajar", "6,000"), (TextOf(view, "mNickName"), TextOf(view, "mChipsText")));
            Assert.Equal("head_2", Find(view, "mHeadImage").GetComponent<Image>().sprite.name);
            Assert.True(seat.IsSelfSeat);

            // Dealing shows the first card of the send animation. SetCardInfo then puts 41 as
            // card_41 in the second open slot.
            seat.PlaySendCard();
            Assert.True(Shown(view, "mSendCardAnimation/mCards0"));
            seat.SetCardInfo(33, 41);
            Assert.Equal("card_41", Find(view, "mOpenPokerArray1").GetComponent<Image>().sprite.name);
            Assert.True(Shown(view, "mOpenPokerArray1"));

            // Bets in one turn add up: 200 plus 300 gives a turn chip of 500.
            seat.Bet(enTPBetState.enTPBetState_CALL, 200);
            seat.Bet(enTPBetState.enTPBetState_RAISE, 300);
            Assert.Equal(500, seat.GetTurnChip());
            Assert.Equal("500", TextOf(view, "mPlayerChip/mChipText"));
            seat.SetScore(5500);
            Assert.Equal(5500, seat.GetTableChip());
            seat.ShowPotResult(new PotCmpRes { winNoticeType = 1 });
            Assert.True(Shown(view, "mPlayerResult/mWinRoot"));

            seat.SetButtonStyle(1);
            Assert.True(Shown(view, "mStyleImage"));
            Assert.Equal("mStyleSprites1", Find(view, "mStyleImage").GetComponent<Image>().sprite.name);
            // SetPosition(-1, 7) activates only layout 7, leaving others such as layout 5 hidden.
            seat.SetPosition(-1, 7);
            Assert.True(Shown(view, "mLayout7"));
            Assert.False(Shown(view, "mLayout5"));

            seat.ShowChat(true, "hello", new Sprite[0]);
            Assert.Equal("hello", TextOf(seat, "mTalk/m_TalkTxt"));
        }
    }

    [Fact]
    public void WatchSeatTakesTheCallsAndOtherSeatsAreNotSelf()
    {
        using (Table())
        {
            var seat = Seat(EnPlayerMode.enPlayerMode_Watch, 0);
            // In watch mode only the watch view is active, and it receives both the member and the
            // bet. This seat is not the player's own.
            seat.SetMember(new RoomMember { id = "6", name = "Gita", jetton = 700, chair = 0 }, 0, "room1");
            var watch = Find(seat, "mUIGame4PlayerPokerWatch").GetComponent<UIPointPlayerPoker>();
            Assert.True(Shown(seat, "mUIGame4PlayerPokerWatch"));
            Assert.False(Shown(seat, "mUIGame4PlayerPokerGame"));
            Assert.Equal("Gita", TextOf(watch, "mNickName"));
            seat.Bet(enTPBetState.enTPBetState_BET, 50);
            Assert.Equal("50", TextOf(watch, "mPlayerChip/mChipText"));
            Assert.False(seat.IsSelfSeat);
            // Style 0 hides the style image.
            seat.SetButtonStyle(0);
            Assert.False(Shown(watch, "mStyleImage"));

            var other = Seat(EnPlayerMode.enPlayerMode_Game, 3);
            // A seat built with index 3 is not the main seat.
            Assert.False(other.IsMainSeat);
        }
    }

    [Fact]
    public void SitDownChecksCoinsAndOpensTakeCoinForTheChosenSeat()
    {
        using (var server = Table())
        {
            var seat = Seat(EnPlayerMode.enPlayerMode_Watch, 4);
            seat.SetPlayer(null, 4, "room1");
            Assert.True(Shown(seat, "mSitdownRootObj"));
            Find(seat, "mSitdownButton").GetComponent<Button>().onClick.Invoke();
            var page = UIManager.ShowWindow(UIManager.GetTakeCoinWindow(), false).GetComponent<UITakeCoinPage>();
            // For the seat at index 4, the take-coin page shows this table's bounds of 100 and 5K.
            // It also records 4 as the chosen sit number and plays DOMINO_CLICK.
            Assert.Equal("Min/Max: 100/5K", TextOf(page, "mMinMaxText"));
            Assert.Equal(4, RootForPointGame.GetPointRoot().mCurSitNum);
            Assert.Equal("DOMINO_CLICK", SoundManager.GetInstance().GetComponent<AudioSource>().Played.Last());
            UIManager.ClosePage(page.gameObject);
            EngineHost.RunFrames(1);

            // With 99 coins, under the minimum of 100, the same button opens the tips window with
            // the not-enough-coins text instead.
            LoginManager.GetInstance().GetOwnerAccount().coin = 99;
            Find(seat, "mSitdownButton").GetComponent<Button>().onClick.Invoke();
            Assert.Equal(UIManager.GetTipsWindow(), UIManager.CurWindowState());
            Assert.Equal("Not enough coins for this table", TextOf(UIManager.ShowWindow(UIManager.GetTipsWindow(), false).GetComponent<UITipsPage>(), "mContentText"));

            var empty = Seat(EnPlayerMode.enPlayerMode_Game, 2);
            empty.SetPlayer(null, 2, "room1");
            // The invite button of an empty game seat plays exactly one sound.
            int played = SoundManager.GetInstance().GetComponent<AudioSource>().Played.Count;
            Find(empty, "mInviteButton").GetComponent<Button>().onClick.Invoke();
            Assert.Equal(played + 1, SoundManager.GetInstance().GetComponent<AudioSource>().Played.Count);
        }
    }
}
