/*
 * Covers shared pages and helpers: tips and wait pages that close themselves on a timer, the
 * network ping indicator and its level thresholds, localised labels, the player banner, and
 * UIHelper's font fitting, number tween and room-type names. Timers run on EngineHost's simulated
 * clock. An assert before and after a short step brackets each deadline.
 */
using System.Linq;
using ClientProto;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PageTests
{
    static T Child<T>(Component owner, string name) where T : Component
    {
        return owner.transform.Find(name).GetComponent<T>();
    }

    [Fact]
    public void TipsPageShowsScalesInAndCloses()
    {
        Scene.Clear();
        var page = Scene.Build<UITipsPage>();
        var image = Child<Image>(page, "mContentImage");
        // The y scale starts at 0 so the opening tween can be seen. It reaches full height between
        // 0.1 s and 0.3 s.
        image.rectTransform.localScale = new Vector3(1, 0, 1);
        page.OpenTipsPage("first", 2);
        Assert.Equal("first", Child<Text>(page, "mContentText").text);
        EngineHost.RunSeconds(0.1f);
        Assert.InRange(image.rectTransform.localScale.y, 0.1f, 0.99f);
        EngineHost.RunSeconds(0.2f);
        Assert.Equal(1f, image.rectTransform.localScale.y);
        // With a duration of 2, the page is still alive at 1.9 s and destroyed by 2.1 s.
        EngineHost.RunSeconds(1.6f);
        Assert.True(page != null);
        EngineHost.RunSeconds(0.2f);
        Assert.True(page == null);
    }

    [Fact]
    public void WaitAndNetworkPagesCloseOnTime()
    {
        Scene.Clear();
        var wait = Scene.Build<UIWaitTipsPage>();
        GameObject network = UIManager.ShowWindow(UIManager.UINetworkPage, false);
        // The network page closes itself between 2.9 s and 3.1 s and clears the window state. The
        // wait page lasts until some point between 7.9 s and 8.1 s.
        EngineHost.RunSeconds(2.9f);
        Assert.True(network != null);
        EngineHost.RunSeconds(0.2f);
        Assert.True(network == null);
        Assert.Null(UIManager.CurWindowState());
        EngineHost.RunSeconds(4.8f);
        Assert.True(wait != null);
        EngineHost.RunSeconds(0.2f);
        Assert.True(wait == null);
    }

    [Fact]
    public void PingIndicatorShowsTheLoopbackLevel()
    {
        Scene.Clear();
        // Init sets the ping target to the loopback address, and a measurement taken within 1.1 s
        // shows the top level, 4.
        GameManager.GetInstance().Init();
        var ping = Scene.Build<UINetPing>();
        Assert.Equal("127.0.0.1", ping.mCurIp);
        EngineHost.RunSeconds(1.1f);
        Assert.Equal("mSpriteArray4", Child<Image>(ping, "mNetImage").sprite.name);
    }

    [Fact]
    public void PingLevelBounds()
    {
        Scene.Clear();
        var ping = Scene.Build<UINetPing>();
        var image = Child<Image>(ping, "mNetImage");
        // Each pair of milliseconds and sprite index pins a threshold. Up to 110 gives 4, 111 to
        // 220 give 3, 330 gives 2, 331 to 460 give 1, and 461 gives 0.
        foreach (var (ms, sprite) in new[] { (110, 4), (111, 3), (220, 3), (330, 2), (331, 1), (460, 1), (461, 0) })
        {
            ping.SetPingLevel(ms);
            Assert.Equal("mSpriteArray" + sprite, image.sprite.name);
        }
    }

    /// <summary>
    /// Adds a Text first, then the label component of type T, which writes into that Text.
    /// </summary>
    static T Label<T>() where T : MonoBehaviour
    {
        var go = new GameObject("label");
        go.AddComponent<Text>();
        return go.AddComponent<T>();
    }

    [Fact]
    public void LocalisedLabelsShowTheirKeyInTheLanguage()
    {
        Scene.Clear();
        var label = Label<UGUILocText>();
        label.SetLocIDByType(CommonTextKey.KEY_ROOMLIST_TAP_MEDIUM);
        Assert.Equal("Medium", label.GetComponent<Text>().text);
        var game10 = Label<UGUIGame10LocText>();
        game10.SetLocId(4);
        Assert.Equal("Large", game10.GetComponent<Text>().text);

        LocManager.GetInstance().SetLanguage(LanguageType.KEY_TH);
        // UGUILocText rereads its text when it is re-enabled, hence the toggle. The Game10 label
        // is refreshed with an explicit RefreshText.
        label.gameObject.SetActive(false);
        label.gameObject.SetActive(true);
        Assert.Equal("กลาง", label.GetComponent<Text>().text);
        LocManager.GetInstance().SetLanguage(LanguageType.KEY_IN);
        game10.RefreshText();
        Assert.Equal("Besar", game10.GetComponent<Text>().text);
    }

    [Fact]
    public void LabelPrefersLocIdAndBlanksOnMissingText()
    {
        Scene.Clear();
        var label = Label<UGUILocText>();
        label.locType = CommonTextKey.KEY_ROOMLIST_TAP_VIP;
        // A non-zero locID wins over locType, so id 2 shows "Small" even though locType is VIP.
        // ChangeLocID(0) falls back to locType, and id 999, which has no text, blanks the label.
        label.locID = 2;
        label.RefreshText();
        Assert.Equal("Small", label.GetComponent<Text>().text);
        label.ChangeLocID(0);
        Assert.Equal("VIP", label.GetComponent<Text>().text);
        label.SetLocID(999);
        Assert.Equal(string.Empty, label.GetComponent<Text>().text);
    }

    [Fact]
    public void PlayerBannerFollowsAccountAndOpensProfileAndBank()
    {
        using (Scene.StartLoggedIn())
        {
            var banner = Scene.Build<UIPlayerInfo>();
            EngineHost.RunFrames(1);
            AccountBaseInfo account = LoginManager.GetInstance().GetOwnerAccount();
            Assert.Equal(account.name, Child<Text>(banner, "mNameText").text);
            Assert.Equal("100,000", Child<Text>(banner, "mChipsText").text);
            Assert.Equal("head_1", Child<Image>(banner, "mHeadImage").sprite.name);

            account.coin = 2500;
            // The banner rereads the coin on the ChipsChange event, so the new 2500 shows after
            // Notify.
            GlobalEventNotify.GetInstance().Notify((int)EGlobalEventNotifyType.ChipsChange, null);
            Assert.Equal("2,500", Child<Text>(banner, "mChipsText").text);

            Child<Button>(banner, "mHeadButton").onClick.Invoke();
            Assert.Equal(UIManager.UIProfilePage, UIManager.CurWindowState());
            Assert.Equal(account.name, UIManager.ShowWindow(UIManager.UIProfilePage, false).transform.Find("mNameText").GetComponent<Text>().text);
            Assert.Equal("sound_profile_open", SoundManager.GetInstance().GetComponent<AudioSource>().Played.Last());

            UIHelper.OpenBankPage(true);
            Assert.Equal(UIManager.GetBankPageName(), UIManager.CurWindowState());
            Assert.Equal("2,500", UIManager.ShowWindow(UIManager.GetBankPageName(), false).transform.Find("mCoinText").GetComponent<Text>().text);
        }
    }

    [Fact]
    public void UIHelperFitsCountsAndNames()
    {
        Scene.Clear();
        var text = new GameObject("label").AddComponent<Text>();
        text.rectTransform.sizeDelta = new Vector2(200, 40);
        text.text = "1234567890123456";
        // FitFontSize shrinks the size until the text fits the 200 by 40 rect and returns how many
        // steps it took. Going from 26 to 25 returns 1, and 200 digits go down to 4, returning 22.
        Assert.Equal(1, UIHelper.FitFontSize(text, 26));
        Assert.Equal(25, text.fontSize);
        text.text = new string('8', 200);
        Assert.Equal(22, UIHelper.FitFontSize(text, 26));
        Assert.Equal(4, text.fontSize);

        // The tween from 0 to 1500 is still running at 0.1 s and ends on the formatted value by
        // 0.3 s.
        text.TweenNumber(0, 1500, true);
        EngineHost.RunSeconds(0.1f);
        Assert.NotEqual("1,500", text.text);
        EngineHost.RunSeconds(0.2f);
        Assert.Equal("1,500", text.text);

        Assert.Equal(new[] { "Beginner", "Small", "Medium", "Large", "VIP" },
            new[] { enRoomType.enRoomType_Smallest, enRoomType.enRoomType_Small, enRoomType.enRoomType_Medium, enRoomType.enRoomType_Large, enRoomType.enRoomType_VIP }.Select(UIHelper.GetRoomTypeName));
    }
}
