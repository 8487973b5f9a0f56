/*
 * Checks small UI widgets by building each one in an empty scene and advancing frames or seconds.
 * It covers rotation per frame, aspect-driven scaling, two frame-by-frame sprite animators, the
 * orientation switch persisted in PlayerPrefs, the static number and name formatters of
 * WriteAllCoinData, and the layout bounds of lottery list rows.
 */
using System.Collections.Generic;
using System.Linq;
using LotteryProto;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WidgetTests
{
    [Fact]
    public void RotateTurnsOneDegreeAFrame()
    {
        Scene.Clear();
        var rotate = Scene.Build<UIRotate>();
        // At one degree per frame, three frames give 3 on z.
        EngineHost.RunFrames(3);
        Assert.Equal(3f, rotate.transform.localEulerAngles.z, 3);
    }

    [Fact]
    public void AutoLengthFollowsTheScreenAspect()
    {
        // At 1920×1080 the y scale becomes the x scale times height over width: 2 × 1080 / 1920 =
        // 1.125. Swapping the screen size flips the ratio on the next frame.
        Scene.Clear(1920, 1080);
        var canvas = new GameObject("Canvas").AddComponent<Canvas>();
        var bar = new GameObject("bar").AddComponent<UISpriteAutoLength>();
        bar.transform.SetParent(canvas.transform);
        bar.transform.localScale = new Vector3(2, 1, 1);
        EngineHost.RunFrames(1);
        Assert.Equal(1.125f, bar.transform.localScale.y, 4);
        EngineHost.SetScreen(1080, 1920);
        EngineHost.RunFrames(1);
        Assert.Equal(2f * 1920 / 1080, bar.transform.localScale.y, 4);
    }

    /// <summary>
    /// Builds animator T, loads sprites frame0 to frame3 and assigns them to its public
    /// SpriteFrames field by reflection, then runs one frame; drawn collects the frame indices
    /// passed to the animator's callback.
    /// </summary>
    static (T anim, List<int> drawn) Animation<T>(int frames = 4) where T : MonoBehaviour
    {
        Scene.Clear();
        var anim = Scene.Build<T>();
        var sprites = Enumerable.Range(0, frames).Select(i => Resources.Load<Sprite>("frame" + i)).ToList();
        var drawn = new List<int>();
        var t = typeof(T);
        t.GetField("SpriteFrames").SetValue(anim, sprites);
        EngineHost.RunFrames(1);
        return (anim, drawn);
    }

    [Fact]
    public void SpriteAnimationStepsStopsLoopsBouncesAndPlaysItsSound()
    {
        // Play reports the frames after the first, 1, 2 and 3, then stops on frame3. The inner
        // sound set for frame 2 plays once.
        var (anim, drawn) = Animation<UISpriteAnimation>();
        anim.curDelegete = drawn.Add;
        anim.SetInnerSoundParam(2, "coin_drop");
        anim.Play();
        EngineHost.RunSeconds(2f);
        Assert.Equal(new[] { 1, 2, 3 }, drawn);
        Assert.False(anim.IsPlaying);
        Assert.Equal("frame3", anim.GetComponent<Image>().sprite.name);
        Assert.Equal(new[] { "coin_drop" }, SoundManager.GetInstance().GetComponent<AudioSource>().Played);

        drawn.Clear();
        // With Loop on, PlayFirstFrame also reports frame 0 and wraps from 3 back to 0, giving six
        // callbacks in 1.2 s.
        anim.Loop = true;
        anim.PlayFirstFrame();
        EngineHost.RunSeconds(1.2f);
        Assert.Equal(new[] { 0, 1, 2, 3, 0, 1 }, drawn);

        drawn.Clear();
        // startToEndToStart, though set after Play, makes the sequence bounce from 0 to 3 and back
        // instead of wrapping.
        anim.Stop();
        anim.Play();
        anim.startToEndToStart = true;
        EngineHost.RunSeconds(2.1f);
        Assert.Equal(new[] { 0, 1, 2, 3, 2, 1, 0, 1, 2, 3, 2 }, drawn);
    }

    [Fact]
    public void SpriteAnimationProYoyoComesBeforeLoop()
    {
        // With both Loop and Yoyo on, the pro animator bounces rather than wraps, and its reports
        // start at 1.
        var (anim, drawn) = Animation<UISpriteAnimationPro>();
        anim.curDelegete = drawn.Add;
        anim.Loop = true;
        anim.Yoyo = true;
        anim.Play();
        EngineHost.RunSeconds(1.8f);
        Assert.Equal(new[] { 1, 2, 3, 2, 1, 0, 1, 2 }, drawn);

        drawn.Clear();
        // After Stop and Play without Yoyo it wraps starting from 0; with Loop off it stops after
        // 3.
        anim.Yoyo = false;
        anim.Stop();
        anim.Play();
        EngineHost.RunSeconds(1.1f);
        Assert.Equal(new[] { 0, 1, 2, 3, 0, 1 }, drawn);

        drawn.Clear();
        anim.Loop = false;
        anim.Stop();
        anim.Play();
        EngineHost.RunSeconds(2f);
        Assert.Equal(new[] { 0, 1, 2, 3 }, drawn);
        Assert.False(anim.IsPlaying);
    }

    [Fact]
    public void WhirlSetSwitchesSavesAndRestores()
    {
        Scene.Clear();
        // Preference 0 is rewritten to 1 when the widget is built, and the horizontal layout
        // shows.
        PlayerPrefs.SetInt("Screen", 0);
        var whirl = Scene.Build<UIWhirlSet>();
        GameObject horizontal = whirl.transform.Find("m_HorizontalGo").gameObject;
        GameObject vertical = whirl.transform.Find("m_VerticalGo").gameObject;
        Assert.Equal(1, PlayerPrefs.GetInt("Screen"));
        Assert.True(horizontal.activeSelf);
        Assert.False(vertical.activeSelf);

        // SetOrientation_1(false) switches to portrait, disables landscape-left autorotation,
        // stores 2 and shows the vertical layout. A new instance reads the 2 back and shows
        // vertical too.
        whirl.SetOrientation_1(false);
        Assert.Equal(ScreenOrientation.Portrait, Screen.orientation);
        Assert.False(Screen.autorotateToLandscapeLeft);
        Assert.Equal(2, PlayerPrefs.GetInt("Screen"));
        Assert.True(vertical.activeSelf);
        Assert.False(horizontal.activeSelf);

        var restored = Scene.Build<UIWhirlSet>();
        Assert.True(restored.transform.Find("m_VerticalGo").gameObject.activeSelf);
        Assert.False(restored.transform.Find("m_HorizontalGo").gameObject.activeSelf);

        // SetOrientation(true) returns to landscape left and stores 1.
        whirl.SetOrientation(true);
        Assert.Equal(ScreenOrientation.LandscapeLeft, Screen.orientation);
        Assert.Equal(1, PlayerPrefs.GetInt("Screen"));
    }

    [Fact]
    public void CoinDataShowsOddsRatesAmountsAndNames()
    {
        Scene.Clear();
        var label = new GameObject("label").AddComponent<Text>();
        // Odds, decimal and amount formatters: 25000 reads 2.5x centred, 12345 reads 1.235, and
        // 1234567 gets thousands separators.
        WriteAllCoinData.SetOddsText(label, 25000);
        Assert.Equal("2.5x", label.text);
        Assert.Equal(TextAnchor.MiddleCenter, label.alignment);
        WriteAllCoinData.SetDecimalText_1(label, 12345);
        Assert.Equal("1.235", label.text);
        WriteAllCoinData.SetAmountText_3(label, 1234567);
        Assert.Equal("1,234,567", label.text);

        var data = Scene.Build<WriteAllCoinData>();
        var cost = new GameObject("cost").AddComponent<Text>();
        var win = new GameObject("win").AddComponent<Text>();
        // SetAmountTexts formats the three values into the three labels in argument order.
        data.SetAmountTexts(label, cost, win, 1000, 250, 90000);
        Assert.Equal(new[] { "1,000", "250", "90,000" }, new[] { label.text, cost.text, win.text });

        // Forecast index 99 falls back to the same name as index 0, and lottery type 0 gives an
        // empty string.
        Assert.Equal("4D/3D/2D", WriteAllCoinData.GetForecastType(0));
        Assert.Equal("COLOK JITU", WriteAllCoinData.GetForecastType_1(3));
        Assert.Equal("QUICK BET", WriteAllCoinData.GetForecastType(14));
        Assert.Equal("4D/3D/2D", WriteAllCoinData.GetForecastType(99));
        Assert.Equal("KOREA", WriteAllCoinData.GetLotteryType((int)LotteryServerType.ELottery_Korea));
        Assert.Equal("INDOLOTERE 17.30", WriteAllCoinData.GetLotteryType_1((int)LotteryServerType.ELottery_Indo2));
        Assert.Equal(string.Empty, WriteAllCoinData.GetLotteryType(0));
    }

    [Fact]
    public void LotteryRowsReportBottomAndRanges()
    {
        // A title row at 200 with parent type 2 has bottom -316. The range checks count -316 as
        // inside (-300, -400) but not within BottomInRange(-316, -400), so that bound is exclusive
        // there.
        var title = new LotteryItemData(200, new UIGame40HisBetList.HisBetInfo { parentType = 2 });
        Assert.Equal(-316f, title.GetBottom());
        Assert.Equal(-316f, title.GetHistoryBottom());
        Assert.Equal(2, title.parentType);
        Assert.True(title.IsBottomInside(-300, -400));
        Assert.False(title.BottomInRange(-316, -400));
        Assert.True(title.ContainsEdge(-250, -500));
        Assert.False(title.SpansEdge(-200, -316));
        Assert.True(title.IsTopInside(-100, -300));
        Assert.False(title.TopInRange(-200, -300));

        // For bets, the item type decides parentType: Money gives -1 and Title gives 2.
        var money = new LotteryItemData(0, new oneBet(), LotteryItemPool.ItemType.Money);
        Assert.Equal(-1, money.parentType);
        Assert.Equal(2, new LotteryItemData(0, new oneBet(), LotteryItemPool.ItemType.Title).parentType);
        var history = new LotteryItemData(100, new oneBetHistory_Lottery(), 3, LotteryItemPool.ItemType.Title);
        Assert.Equal(-200f, history.GetEnd());
        // From the same start of 100, history rows end at -200, while detail rows end at -216 with
        // their bottom at -200.
        var details = new LotteryItemData(100, new UILotteryDetailsPage.DetailsInfo { parentType = 0 });
        Assert.Equal(-216f, details.GetEnd());
        Assert.Equal(-200f, details.GetDetailsBottom());
    }
}
