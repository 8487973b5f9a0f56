/*
 * Covers the take-coin page that chooses how many chips to bring to a table, together with its
 * numeric keypad. A Type helper presses keypad digits through their pointer listeners, and Page
 * builds the page and runs one frame before use. The amount is kept between the room minimum and
 * maximum and never above the player's total; the slider, the add and subtract buttons and the
 * keypad all write that same value. Depending on the open type, the buy button sends a sit-down,
 * enter-room or add-chips request, closes on a taken seat, or opens the bank page.
 */
using System.Linq;
using ClientProto;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using static Scene;

public class TakeCoinTests
{
    /// <summary>
    /// Each character must name a child button of the keypad, so only characters that exist as
    /// buttons can be typed.
    /// </summary>
    static void Type(UITakeCoinInputNumPage keypad, string digits)
    {
        foreach (char d in digits)
            keypad.transform.Find(d.ToString()).GetComponent<EventTriggerListener>().OnPointerClick(new PointerEventData());
    }

    /// <summary>
    /// One frame runs after building so the page finishes its frame-driven setup before a test
    /// opens it.
    /// </summary>
    static UITakeCoinPage Page()
    {
        var page = Scene.Build<UITakeCoinPage>();
        EngineHost.RunFrames(1);
        return page;
    }

    [Fact]
    public void TakeCoinPagePicksAnAmountAndSitsDown()
    {
        using (var server = Scene.StartLoggedIn())
        {
            var page = Page();
            // Total 10000, minimum 100, maximum 5000, sit-down on chair 2: the amount starts at
            // the maximum, and the limits show with 5000 abbreviated to 5K.
            page.OpenTakeCoinPage(10000, 100, 5000, "4", "room1", UITakeCoinPage.OPENTYPE_SITDOWN, 2);
            Assert.Equal("10,000", TextOf(page, "mAllMoneyText"));
            Assert.Equal("5,000", TextOf(page, "mTakeMoneyText"));
            Assert.Equal("Min/Max: 100/5K", TextOf(page, "mMinMaxText"));
            Assert.Equal("Take", TextOf(page, "mBuyBtnText"));

            // Subtract steps down 25 from 5,000; the second add would pass the maximum, so the
            // amount stops at 5,000.
            Click(page, "mSubBtn");
            Assert.Equal("4,975", TextOf(page, "mTakeMoneyText"));
            Click(page, "mAddBtn");
            Click(page, "mAddBtn");
            Assert.Equal("5,000", TextOf(page, "mTakeMoneyText"));

            EngineHost.RunFrames(1);
            // The slider spans minimum to maximum, so 0.5 gives 100 + 0.5 × 4900 = 2,550.
            page.transform.Find("mTakeScrollBar").GetComponent<Scrollbar>().value = 0.5f;
            Assert.Equal("2,550", TextOf(page, "mTakeMoneyText"));

            var keypad = page.transform.Find("mInputNumPage").GetComponent<UITakeCoinInputNumPage>();
            // A keypad entry closes the keypad and moves the slider to (1234 − 100) / 4900.
            Click(page, "mShowInputBtn");
            Assert.True(keypad.gameObject.activeSelf);
            Type(keypad, "1234");
            Click(keypad, "mOkBtn");
            Assert.False(keypad.gameObject.activeSelf);
            Assert.Equal("1,234", TextOf(page, "mTakeMoneyText"));
            Assert.Equal(1234f / 4900 - 100f / 4900, page.transform.Find("mTakeScrollBar").GetComponent<Scrollbar>().value, 4);

            // Buying sends command 29 carrying the chair, room id and amount, also sends command
            // 87, and destroys the page, which Unity's null comparison then reports.
            Click(page, "mBuyBtn");
            Assert.True(EngineHost.RunUntil(() => server.Received.Any(r => r.cmd == 29), 5f));
            var sit = JsonUtility.FromJson<CS_CMD_ROOM_SITDOWN>(server.Received.Last(r => r.cmd == 29).json).body;
            Assert.Equal((2, "room1", 1234L), (sit.chair, sit.roomid, sit.takeInJetton));
            Assert.Contains(server.Received, r => r.cmd == 87);
            Assert.True(page == null);
        }
    }

    [Fact]
    public void TakeCoinClampsTypedAmountsAndClosesWithoutRange()
    {
        Scene.Clear();
        var page = Page();
        // Typed amounts are clamped: 99999 drops to the maximum and 3 rises to the minimum.
        page.OpenTakeCoinPage(10000, 100, 5000, "4", "room1", UITakeCoinPage.OPENTYPE_ENTER_ROOM, -1, false);
        page.OnSetTakeMoney(99999);
        Assert.Equal("5,000", TextOf(page, "mTakeMoneyText"));
        page.OnSetTakeMoney(3);
        Assert.Equal("100", TextOf(page, "mTakeMoneyText"));
        page.OnSetTakeMoney(1234);
        Assert.Equal("1,234", TextOf(page, "mTakeMoneyText"));

        // Reopening with a total of 50, below the minimum of 100, closes the page within a frame.
        page.OpenTakeCoinPage(50, 100, 5000, "4", "room1", UITakeCoinPage.OPENTYPE_ENTER_ROOM, -1, false);
        EngineHost.RunFrames(1);
        Assert.True(page == null);
    }

    [Fact]
    public void TakeCoinOpenTypesSendTheirRequests()
    {
        using (var server = Scene.StartLoggedIn())
        {
            var page = Page();
            // Enter-room mode stores the entered room data, whose private settings carry the
            // maximum of 5000.
            page.OpenTakeCoinPage(100000, 100, 5000, "4", "room1", UITakeCoinPage.OPENTYPE_ENTER_ROOM, -1, false);
            Click(page, "mBuyBtn");
            Assert.True(EngineHost.RunUntil(() => LobbyManager.GetInstance().GetEnterRoomData() != null, 5f));
            Assert.Equal(5000, JsonUtility.FromJson<FixRoomTexasInfo>(LobbyManager.GetInstance().GetEnterRoomData().roomInfo.fixRoomPrivate).maxGold);

            page = Page();
            // Add-chips mode with a last argument of 300 refuses 200 and keeps 300, and shows the
            // total already reduced by it: 100000 − 300 = 99,700. Buying raises a ChipsChange
            // event, and the account coin drops by the same 300.
            page.OpenTakeCoinPage(100000, 100, 5000, "4", "room1", UITakeCoinPage.OPENTYPE_ADDCHIPS, -1, false, 300);
            page.OnSetTakeMoney(200);
            Assert.Equal("300", TextOf(page, "mTakeMoneyText"));
            Assert.Equal("99,700", TextOf(page, "mAllMoneyText"));
            bool chipsChanged = false;
            GlobalEventNotify.GetInstance().AddEventLis((int)EGlobalEventNotifyType.ChipsChange, (id, data) => chipsChanged = true);
            Click(page, "mBuyBtn");
            Assert.True(EngineHost.RunUntil(() => chipsChanged, 5f));
            Assert.Equal(100000 - 300, LoginManager.GetInstance().GetOwnerAccount().coin);
        }
    }

    [Fact]
    public void TakeCoinSeatTakenShowsTipAndSendsNothing()
    {
        using (var server = Scene.StartLoggedIn())
        {
            // Chair 3 is occupied before the room is entered, so sitting there shows a tip, closes
            // the page and sends no command 29.
            server.Rooms["room1"].members.Add(new RoomMember { id = "9", name = "Dewi", chair = 3 });
            LobbyManager.GetInstance().SendRoomEnter("4", "room1", 0);
            Assert.True(EngineHost.RunUntil(() => LobbyManager.GetInstance().GetEnterRoomData() != null, 5f));
            Scene.Build<UIGame4Root>();
            var page = Page();
            page.OpenTakeCoinPage(10000, 100, 5000, "4", "room1", UITakeCoinPage.OPENTYPE_SITDOWN, 3, false);
            Click(page, "mBuyBtn");
            EngineHost.RunFrames(1);
            Assert.True(page == null);
            Assert.Equal("This seat is taken", TextOf(UIManager.ShowWindow(UIManager.GetTipsWindow(), false).GetComponent<UITipsPage>(), "mContentText"));
            Assert.DoesNotContain(server.Received, r => r.cmd == 29);
        }
    }

    [Fact]
    public void TakeCoinBuyPathNeedsTheBankRuleLifted()
    {
        using (var server = Scene.StartLoggedIn())
        {
            var page = Page();
            page.OpenTakeCoinPage(1000, 100, 5000, "4", "room1", UITakeCoinPage.OPENTYPE_SITDOWN, 1, false);
            page.OnSetTakeMoney(4000);
            Assert.Equal("1,000", TextOf(page, "mTakeMoneyText"));
            Assert.Equal("mAddSprite", page.transform.Find("mBuyBtn").GetComponent<Image>().sprite.name);
        }
        using (var server = new GameServerStandIn.GameServer { BankRule = false })
        {
            Scene.Clear();
            System.Environment.SetEnvironmentVariable("SERVER_LIST_URL", server.ServerListUrl);
            Scene.Build<Boot>();
            EngineHost.RunFrames(1);
            Assert.True(EngineHost.RunUntil(() => StateMachine.curState == "CStateHome", 10f));
            var page = Page();
            page.OpenTakeCoinPage(1000, 100, 5000, "4", "room1", UITakeCoinPage.OPENTYPE_SITDOWN, 1, false);
            page.OnSetTakeMoney(4000);
            Assert.Equal("Buy", TextOf(page, "mBuyBtnText"));
            Click(page, "mBuyBtn");
            Assert.Equal(COpenPage.NORMAL_PAGE_BANKPAGE_PREFAB_PATH, UIManager.CurWindowState());
            Assert.True(page != null);
        }
    }

    [Fact]
    public void KeypadTypesDeletesAndCloses()
    {
        Scene.Clear();
        var keypad = Scene.Build<UITakeCoinInputNumPage>();
        keypad.Init();
        long got = -1;
        keypad.onInputOk = v => got = v;
        // The keypad formats its digits with separators, deletes the last one, clears to empty,
        // drops a leading zero on OK and reports 7 through onInputOk; the close button hides it.
        Type(keypad, "9051");
        Assert.Equal("9,051", TextOf(keypad, "mNumText"));
        Click(keypad, "mDeleteBtn");
        Assert.Equal("905", TextOf(keypad, "mNumText"));
        keypad.ClearNowNum();
        Assert.Equal(string.Empty, TextOf(keypad, "mNumText"));
        Type(keypad, "07");
        Click(keypad, "mOkBtn");
        Assert.Equal(7, got);
        keypad.gameObject.SetActive(true);
        Click(keypad, "mCloseBtn");
        Assert.False(keypad.gameObject.activeSelf);
    }
}
