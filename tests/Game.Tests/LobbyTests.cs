/*
 * Checks two lobby pages: the jackpot winner list and a bank-record cell. The winner list loads
 * per game from the server and switches between prize tabs and games. The bank-record cell asks
 * the server for the day of its row. Winner rows are read by name as mContent{row}/{cell}, so the
 * asserts follow the on-screen order rather than the server's array order.
 */
using System.Linq;
using ClientProto;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class LobbyTests
{
    /// <summary>
    /// Builds one winner with roomId fixed at 7. The last digit of win ends the date field, so each
    /// item differs.
    /// </summary>
    static JackPotItem Item(string name, long win) { return new JackPotItem { date = "2026-12-0" + win % 10, name = name, win = win, roomId = 7 }; }

    static string Cell(UIJackpotPage page, int row, string cell)
    {
        return page.transform.Find("mContent" + row + "/" + cell).GetComponent<Text>().text;
    }

    static bool RowShown(UIJackpotPage page, int row) { return page.transform.Find("mContent" + row).gameObject.activeSelf; }

    [Fact]
    public void JackpotPageListsWinnersSwitchesTabsAndGames()
    {
        using (var server = Scene.StartLoggedIn())
        {
            server.Jackpots["4"] = new[]
            {
                new JackPotGroup { jackPotType = 1, nextSaveIndex = 2, itemList = new[] { Item("A", 11), Item("B", 12), Item("C", 13), Item("D", 14) } },
                new JackPotGroup { jackPotType = 4, nextSaveIndex = 0, itemList = new[] { Item("E", 15) } },
            };
            server.Jackpots["5"] = new[] { new JackPotGroup { jackPotType = 1, nextSaveIndex = 1, itemList = new[] { Item("F", 16) } } };
            GameObject go = UIManager.ShowWindow(UIManager.LEAVE_PANEL_UIJACKPOT, false);
            var page = go.GetComponent<UIJackpotPage>();
            page.Show();
            Assert.True(page.transform.Find("mWaitCircle").gameObject.activeSelf);
            Assert.True(EngineHost.RunUntil(() => RowShown(page, 0), 5f));

            // The list reads each group as a ring that ends at nextSaveIndex, newest first. With
            // nextSaveIndex 2 it starts at index 1 (B), walks back to 0 (A), wraps to 3 (D) and
            // ends at 2 (C). Row 4 stays hidden because only four items exist.
            Assert.Equal(new[] { "B", "A", "D", "C" }, Enumerable.Range(0, 4).Select(i => Cell(page, i, "name")));
            Assert.Equal("Royal Flush", Cell(page, 0, "prize"));
            Assert.Equal("12", Cell(page, 0, "win"));
            Assert.False(RowShown(page, 4));
            Assert.False(page.transform.Find("mWaitCircle").gameObject.activeSelf);

            // Tab 3 selects the type 4 group, which holds one item, so only row 0 is filled.
            page.transform.Find("mTapBar3").GetComponent<Button>().onClick.Invoke();
            Assert.Equal("E", Cell(page, 0, "name"));
            Assert.Equal("Full House", Cell(page, 0, "prize"));
            Assert.False(RowShown(page, 1));
            Assert.True(page.transform.Find("mTapBar3/Image").gameObject.activeSelf);

            // The game button queries game "5" from the server. Show later returns to game "4",
            // queries it again and moves the Mark back to its button.
            page.transform.Find("mDuominoButton").GetComponent<Button>().onClick.Invoke();
            Assert.True(EngineHost.RunUntil(() => Cell(page, 0, "name") == "F", 5f));
            Assert.Equal("Six God", Cell(page, 0, "prize"));
            Assert.True(page.transform.Find("mDuominoButton/Mark").gameObject.activeSelf);
            Assert.Contains(server.Received, r => r.cmd == (int)Cmd.CMD_Sent.CMD_QUERY_JACKPOT_WINLIST && r.json.Contains("\"5\""));

            page.Show();
            Assert.True(EngineHost.RunUntil(() => Cell(page, 0, "name") == "B", 5f));
            Assert.Equal("Royal Flush", Cell(page, 0, "prize"));
            Assert.True(page.transform.Find("mTexasItemButton/Mark").gameObject.activeSelf);
            Assert.False(page.transform.Find("mDuominoButton/Mark").gameObject.activeSelf);

            page.transform.Find("mBackButton").GetComponent<Button>().onClick.Invoke();
            EngineHost.RunFrames(1);
            Assert.True(go == null);
        }
    }

    [Fact]
    public void JackpotTabsWaitForData()
    {
        Scene.Clear();
        var page = Scene.Build<UIJackpotPage>();
        page.Show();
        // With no server reply the data never arrives, so the tab click is ignored. Tab 0 stays
        // selected and no row is shown, while the tab labels are already filled.
        page.transform.Find("mTapBar2").GetComponent<Button>().onClick.Invoke();
        Assert.False(page.transform.Find("mTapBar2/Image").gameObject.activeSelf);
        Assert.True(page.transform.Find("mTapBar0/Image").gameObject.activeSelf);
        Assert.False(page.transform.Find("mContent0").gameObject.activeSelf);
        Assert.Equal("Straight Flush", page.transform.Find("mTapBar1/Text").GetComponent<Text>().text);
    }

    [Fact]
    public void BankRecordRowAsksForItsDay()
    {
        using (var server = Scene.StartLoggedIn())
        {
            var row = new GameObject("row");
            var time = new GameObject("time").AddComponent<Text>();
            time.transform.SetParent(row.transform);
            time.text = "2026-12-01 10:00";
            var click = new GameObject("cell").AddComponent<UIBankRecordPageWlClick>();
            click.transform.SetParent(row.transform);
            // The first click uses the default flag and sends command 67. After
            // SetFlag(NumberGame) the same row sends 88. Both carry the part of the sibling time
            // text before the space.
            click.OnPointerClick(new PointerEventData { pointerEnter = click.gameObject });
            click.SetFlag(UIBankRecordPageWlClick.RecordSource.NumberGame);
            click.HandleClick(new PointerEventData { pointerEnter = click.gameObject });
            // A click whose pointerEnter is not this cell sends nothing and plays no sound. That
            // is why only two "xz" sounds and two commands are recorded.
            click.HandleClick(new PointerEventData());
            Assert.True(EngineHost.RunUntil(() => server.Received.Any(r => r.cmd == 88), 5f));
            Assert.Equal(new[] { (67, "2026-12-01"), (88, "2026-12-01") },
                server.Received.Where(r => r.cmd == 67 || r.cmd == 88).Select(r => (r.cmd, JsonUtility.FromJson<CS_CMD_BANK_RECORD_body>(r.json).date)));
            Assert.Equal(2, SoundManager.GetInstance().GetComponent<AudioSource>().Played.Count(p => p == "xz"));
        }
    }
}
