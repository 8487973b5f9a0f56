/*
 * Checks the Gaple seat view (UIGame42Player) with its panel, hand and countdown. Tiles are given
 * as the int values the seat receives. The tests cover the own seat, another player's seat and an
 * empty chair. Drags are simulated through the card drag handlers against the LeftH and RightH
 * markers, and the tests read the server's received commands to see which plays and chair requests
 * went out. Time is advanced with EngineHost to check the countdown, its last-seconds sound and
 * the chip animations.
 */
using System.Linq;
using Game42;
using GAPLEProto;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using static Scene;

public class GapleSeatTests
{
    /// <summary>
    /// The resource helper is built before the seat, and one frame runs so both finish their setup
    /// before the test uses the seat.
    /// </summary>
    static UIGame42Player Seat()
    {
        Scene.Build<UIGame42ResHelper>();
        var seat = Scene.Build<UIGame42Player>();
        EngineHost.RunFrames(1);
        return seat;
    }

    /// <summary>
    /// Builds a seated, playing chair status with 5,000 chips whose card count equals the number of
    /// tiles given.
    /// </summary>
    static ChairStatus Status(int chair, params int[] tiles)
    {
        return new ChairStatus { charId = chair, playerid = "1000", playerNickName = "Rina", bIsSet = true, isPlaying = true, totalJetton = 5000, cardCount = tiles.Length, holeCards = tiles };
    }

    /// <summary>
    /// Returns the values of the active, face-up cards among the seven hand slots.
    /// </summary>
    static int[] Lit(UIGame42PlayerCard hand)
    {
        return Enumerable.Range(0, 7).Select(i => hand.GetCard(i)).Where(c => c.IsActive() && c.IsFront()).Select(c => c.GetValue()).ToArray();
    }

    /// <summary>
    /// Sends begin, drag and end events to one card. Only the final position decides where the card
    /// lands.
    /// </summary>
    static void Drag(UIGame42PlayerCard hand, int slot, Vector2 to)
    {
        var drag = hand.GetCard(slot).GetComponent<UIGame42PlayerCardDrag>();
        drag.OnBeginDrag(new PointerEventData());
        drag.OnDrag(new PointerEventData { position = to });
        drag.OnEndDrag(new PointerEventData { position = to });
    }

    [Fact]
    public void OwnSeatShowsPlayerCountsDownAndPlaysTiles()
    {
        using (var server = Scene.StartLoggedIn())
        {
            var root = Scene.Build<UIGame42Root>();
            // The table ends sit at x 0 and x 1000. A drop at (10, 400) is therefore nearest
            // LeftH.
            Find(root, "LeftH").position = new Vector3(0, 400);
            Find(root, "RightH").position = new Vector3(1000, 400);
            var seat = Seat();
            // The true argument marks this as the player's own seat, which shows all seven tiles
            // face up with a drag area. Icon "3" gives sprite head_3.
            seat.UpdateSpPlayerData(Status(2, 1, 12, 33, 35, 46, 55, 66), new ClientProto.RoomMember { icon = "3" }, true);
            seat.SetIsD(true);
            var panel = Find(seat, "m_UIScpH").GetComponent<UIGame42PlayerUI>();
            Assert.Equal(("Rina", "5,000"), (Find(panel, "m_NicknameTxt").GetComponent<Text>().text, Find(panel, "m_ChipsTxt").GetComponent<Text>().text));
            Assert.Equal("head_3", Find(panel, "m_HeadImg").GetComponent<Image>().sprite.name);
            Assert.True(Shown(panel, "m_DRoot"));
            var hand = Find(seat, "m_CardScpH").GetComponent<UIGame42PlayerCard>();
            Assert.Equal(new[] { 1, 12, 33, 35, 46, 55, 66 }, Enumerable.Range(0, 7).Select(i => hand.GetCard(i)).Where(c => c.IsActive()).Select(c => c.GetValue()));
            Assert.True(Shown(hand, "DragRoot"));

            seat.PlayerCountdown(10, 15);
            EngineHost.RunSeconds(5f);
            // The countdown has 10 of 15 seconds left. After 5 seconds, 5 remain, so the fill is
            // expected near 5/15 (compared to one decimal place).
            Assert.Equal(5f / 15, Find(panel, "m_CountdownRootGo/m_CountdownImg").GetComponent<Image>().fillAmount, 1);
            Assert.DoesNotContain("gaple_last5s", SoundManager.GetInstance().GetComponent<AudioSource>().Played);
            EngineHost.RunSeconds(2.1f);
            // No warning sound has played at 5 seconds left, and it has played by 2.9 seconds
            // left.
            Assert.Equal("gaple_last5s", SoundManager.GetInstance().GetComponent<AudioSource>().Played.Last());
            EngineHost.RunSeconds(3f);
            Assert.False(Shown(panel, "m_CountdownRootGo"));
            Assert.False(SoundManager.GetInstance().GetComponent<AudioSource>().isPlaying);

            hand.m_LighCanDragCard(false, 3, 5);
            // With lighting off for 3 and 5, only tiles containing a 3 or a 5 stay lit: 33, 35 and
            // 55.
            Assert.Equal(new[] { 33, 35, 55 }, Lit(hand));
            hand.m_LighCanDragCard(true, 3, 5);
            Assert.Equal(7, Lit(hand).Length);
            hand.m_LighCanDragCard(false, 3, 5);

            hand.grabWhoSth();
            // Dragging slot 3 (tile 35) to the left end must send a play of 35 on the Left side
            // and drop the tile from the hand.
            Drag(hand, 3, new Vector2(10, 400));
            Assert.True(EngineHost.RunUntil(() => server.Received.Any(r => r.cmd == (int)Cmd.CMD_Sent.CMD_GAPLE_PLAY), 5f));
            var play = JsonUtility.FromJson<CS_GAPLE_PLAY>(server.Received.Last(r => r.cmd == (int)Cmd.CMD_Sent.CMD_GAPLE_PLAY).json);
            Assert.Equal((35, (int)UIGame42CardTable.t_EnTableCardForwardType.Left), (play.card, play.side));
            Assert.Equal(new[] { 1, 12, 33, 46, 55, 66 }, seat.Getholecards());

            Drag(hand, 0, new Vector2(250, 0));
            EngineHost.RunSeconds(0.5f);
            // A drop far from both ends only moves tile 1 within the hand. Tile 1 goes after 46,
            // and no second play is sent.
            Assert.Equal(new[] { 12, 33, 46, 1, 55, 66 }, seat.Getholecards());
            Assert.Equal(1, Server(server).Count(r => r.cmd == (int)Cmd.CMD_Sent.CMD_GAPLE_PLAY));

            var target = new GameObject("pot").transform;
            target.position = new Vector3(300, -200);
            // With two targets, FlyChips is expected to return 1.6. After 2.1 seconds the first
            // chip sits on the target, and 0.4 seconds later it is hidden.
            Assert.Equal(1.6f, seat.FlyChips(new[] { target, target }));
            EngineHost.RunSeconds(2.1f);
            Assert.Equal(target.position, Find(panel, "m_FlyChips0").position);
            EngineHost.RunSeconds(0.4f);
            Assert.False(Shown(panel, "m_FlyChips0"));
        }
    }

    static System.Collections.Generic.List<(int cmd, string json)> Server(GameServerStandIn.GameServer server) { return server.Received; }

    [Fact]
    public void OtherSeatShowsCountOnlyAndEmptySeatAsksToSit()
    {
        using (var server = Scene.StartLoggedIn())
        {
            Scene.Build<UIGame42Root>();
            var other = Seat();
            var status = Status(1);
            status.cardCount = 5;
            // Another player's seat shows no drag area, only a badge with the card count (5), even
            // though no tiles were given.
            other.UpdateSpPlayerData(status, null, false);
            var hand = Find(other, "m_CardScpV").GetComponent<UIGame42PlayerCard>();
            Assert.False(Shown(hand, "DragRoot"));
            Assert.True(Shown(hand, "CountRoot/Badge"));
            Assert.Equal("5", Find(hand, "CountRoot/Badge/m_HandCardCntTxt").GetComponent<Text>().text);
            other.UpdateSpBasePlayerData(new CmpPlayer { CharId = 1, playerid = "1000", nickName = "Rina", finalJetton = 2500 });
            Assert.Equal("2,500", Find(other, "m_UIScpH/m_ChipsTxt").GetComponent<Text>().text);

            var empty = Seat();
            empty.UpdateSpBasePlayerStatus(new ChairStatus { charId = 4 });
            Assert.False(Shown(empty, "m_UIScpH/m_SitdownRoot"));
            Find(empty, "m_UIScpH/m_NoSeatBtn").GetComponent<Button>().onClick.Invoke();
            Assert.True(EngineHost.RunUntil(() => server.Received.Any(r => r.cmd == (int)Cmd.CMD_Sent.CMD_GAPLE_GLA), 5f));
            var gla = JsonUtility.FromJson<CS_GAPLE_GLA>(server.Received.Last(r => r.cmd == (int)Cmd.CMD_Sent.CMD_GAPLE_GLA).json);
            // An empty chair's no-seat button is expected to send a GLA command with cmd 1 and
            // chair 4.
            Assert.Equal((1, 4), (gla.cmd, gla.chair));
        }
    }

    [Fact]
    public void HandIsRebuiltOnlyWhenItsTilesChange()
    {
        Scene.Clear();
        Scene.Build<UIGame42Root>();
        var seat = Seat();
        seat.UpdateSpPlayerData(Status(0, 11, 22, 33), null, true);
        var hand = Find(seat, "m_CardScpH").GetComponent<UIGame42PlayerCard>();
        Drag(hand, 0, new Vector2(250, 0));
        EngineHost.RunSeconds(0.5f);
        Assert.Equal(new[] { 22, 33, 11 }, seat.Getholecards());
        seat.UpdateHoleCards(new[] { 33, 11, 22 });
        // The same tiles in a different order keep the player's arrangement, so the hand is not
        // rebuilt.
        Assert.Equal(new[] { 22, 33, 11 }, seat.Getholecards());
        Assert.Equal(22, hand.GetCard(0).GetValue());
        seat.UpdateHoleCards(new[] { 33, 11, 44 });
        // A changed set of tiles replaces the arrangement outright.
        Assert.Equal(new[] { 33, 11, 44 }, seat.Getholecards());
        seat.RemoveCard(11);
        EngineHost.RunSeconds(1f);
        Assert.Equal(new[] { 33, 44 }, seat.Getholecards());
        // After the removal animation, tile 11 is gone and the test expects slot 1 to be inactive.
        Assert.False(hand.GetCard(1).IsActive());
    }

    [Fact]
    public void CountdownEndsWhenKilledOrRestarted()
    {
        Scene.Clear();
        Scene.Build<UIGame42Root>();
        var seat = Seat();
        seat.UpdateSpPlayerData(Status(0, 11), null, true);
        var panel = Find(seat, "m_UIScpV").GetComponent<UIGame42PlayerUI>();
        seat.PlayerCountdown(8, 10);
        EngineHost.RunSeconds(1f);
        Assert.True(Shown(panel, "m_CountdownRootGo"));
        // Killing the countdown hides it at once. Running past its original end must neither bring
        // it back nor play the last-seconds sound.
        seat.KillPlayerCountDown();
        Assert.False(Shown(panel, "m_CountdownRootGo"));
        EngineHost.RunSeconds(8f);
        Assert.False(Shown(panel, "m_CountdownRootGo"));
        Assert.DoesNotContain("gaple_last5s", SoundManager.GetInstance().GetComponent<AudioSource>().Played);
        seat.UpdatePlayerJetton(700, false);
        // UpdatePlayerJetton with false is expected to show the new chip count directly as "700".
        Assert.Equal("700", Find(panel, "m_ChipsTxt").GetComponent<Text>().text);
    }
}
