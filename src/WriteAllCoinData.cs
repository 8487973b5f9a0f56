/*
 * Turns numeric values from the server into label text for the lottery UI. Integers scaled by
 * 10000 become decimals, or odds with an "x" suffix. Long amounts go through
 * TextUtility.FormatNumber. Room-type IDs and server types map to fixed display names. Every
 * setter writes straight into the UnityEngine.UI.Text it is given and keeps no state between
 * calls, so a null label throws. Each method with a numbered suffix produces the same output as
 * its unsuffixed counterpart.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// The class derives from MonoBehaviour, yet most helpers are static. The public instance methods
/// SetAmountTexts and SetAmountTexts_1 need a component reference to be called.
/// </summary>
public class WriteAllCoinData : MonoBehaviour
{

    void Update()
    {
    }

    public static void hhn()
    {
    }

    /// <summary>
    /// The int holds ten-thousandths: 15000 becomes 1.5f and prints as "1.500", and -2500 prints
    /// "-0.250". The "f3" format rounds to three places and uses the current culture's decimal
    /// separator. Because the value passes through float, ints above 16,777,216 are no longer exact
    /// before scaling.
    /// </summary>
    public static void SetDecimalText(Text label, int value)
    {
        label.text = (value / 10000f).ToString("f3");
    }
    /// <summary>
    /// Each amount goes through the same TextUtility.FormatNumber formatting, so all three labels
    /// share one number style.
    /// </summary>
    public void SetAmountTexts(Text p_strDeposit, Text p_strCost, Text p_strWin, long depositAmount, long costAmount, long winAmount)
    {
        p_strDeposit.text = TextUtility.FormatNumber(depositAmount);
        p_strCost.text = TextUtility.FormatNumber(costAmount);
        p_strWin.text = TextUtility.FormatNumber(winAmount);
    }

    void Start()
    {
    }

    /// <summary>
    /// The initial value doubles as the fallback, so 0, 1 and any ID outside 1 to 14, such as 99 or
    /// -1, all return "4D/3D/2D".
    /// </summary>
    public static string GetForecastType(int p_iTypeRoomID)
    {
        string forecastType = "4D/3D/2D";
        switch (p_iTypeRoomID)
        {
            case 0:
                break;
            case 1:
                forecastType = "4D/3D/2D";
                break;
            case 2:
                forecastType = "4D/3D/2D SPECIAL";
                break;
            case 3:
                forecastType = "COLOK JITU";
                break;
            case 4:
                forecastType = "COLOK BEBAS";
                break;
            case 5:
                forecastType = "COLOK BEBAS 2D";
                break;
            case 6:
                forecastType = "COLOK NAGA";
                break;
            case 7:
                forecastType = "SHIO";
                break;
            case 8:
                forecastType = "TENGAH TEPI";
                break;
            case 9:
                forecastType = "DASAR";
                break;
            case 10:
                forecastType = "50-50";
                break;
            case 11:
                forecastType = "SILANG HOMO";
                break;
            case 12:
                forecastType = "KEMBANG KEMPIS";
                break;
            case 13:
                forecastType = "KOMBINASI";
                break;
            case 14:
                forecastType = "QUICK BET";
                break;
        }
        return forecastType;
    }
    /// <summary>
    /// The int is compared against LotteryProto.LotteryServerType members cast to int, so callers
    /// pass the raw server number. An unmatched type leaves string.Empty, which blanks any label it
    /// is assigned to.
    /// </summary>
    public static string GetLotteryType(int iServerType)
    {
        string sLotteryType = string.Empty;
        switch (iServerType)
        {
            case (int)LotteryProto.LotteryServerType.ELottery_China:
                sLotteryType = "CHINA4D";
                break;
            case (int)LotteryProto.LotteryServerType.ELottery_Indo1:
                // ELottery_Indo1 and ELottery_Indo2 get the same name and differ only by the time
                // text that follows it.
                sLotteryType = "INDOLOTERE 11.30";
                break;
            case (int)LotteryProto.LotteryServerType.ELottery_Korea:
                sLotteryType = "KOREA";
                break;
            case (int)LotteryProto.LotteryServerType.ELottery_Singapore:
                sLotteryType = "SINGAPORE";
                break;
            case (int)LotteryProto.LotteryServerType.ELottery_Singapore2:
                sLotteryType = "SINGAPORE49";
                break;
            case (int)LotteryProto.LotteryServerType.ELottery_Indo2:
                sLotteryType = "INDOLOTERE 17.30";
                break;
        }
        return sLotteryType;
    }
    public static void hhl()
    {
    }
    
    /// <summary>
    /// Same room-type table as GetForecastType; both must be edited together or the labels will
    /// differ between screens.
    /// </summary>
    public static string GetForecastType_1(int p_iTypeRoomID)
    {
        string forecastType = "4D/3D/2D";
        switch (p_iTypeRoomID)
        {
            case 0:
                break;
            case 1:
                forecastType = "4D/3D/2D";
                break;
            case 2:
                forecastType = "4D/3D/2D SPECIAL";
                break;
            case 3:
                forecastType = "COLOK JITU";
                break;
            case 4:
                forecastType = "COLOK BEBAS";
                break;
            case 5:
                forecastType = "COLOK BEBAS 2D";
                break;
            case 6:
                forecastType = "COLOK NAGA";
                break;
            case 7:
                forecastType = "SHIO";
                break;
            case 8:
                forecastType = "TENGAH TEPI";
                break;
            case 9:
                forecastType = "DASAR";
                break;
            case 10:
                forecastType = "50-50";
                break;
            case 11:
                forecastType = "SILANG HOMO";
                break;
            case 12:
                forecastType = "KEMBANG KEMPIS";
                break;
            case 13:
                forecastType = "KOMBINASI";
                break;
            case 14:
                forecastType = "QUICK BET";
                break;
        }
        return forecastType;
    }

    /// <summary>
    /// Same table as GetLotteryType; keep both in step when adding a market.
    /// </summary>
    public static string GetLotteryType_1(int iServerType)
    {
        string sLotteryType = string.Empty;
        switch (iServerType)
        {
            case (int)LotteryProto.LotteryServerType.ELottery_China:
                sLotteryType = "CHINA4D";
                break;
            case (int)LotteryProto.LotteryServerType.ELottery_Indo1:
                sLotteryType = "INDOLOTERE 11.30";
                break;
            case (int)LotteryProto.LotteryServerType.ELottery_Korea:
                sLotteryType = "KOREA";
                break;
            case (int)LotteryProto.LotteryServerType.ELottery_Singapore:
                sLotteryType = "SINGAPORE";
                break;
            case (int)LotteryProto.LotteryServerType.ELottery_Singapore2:
                sLotteryType = "SINGAPORE49";
                break;
            case (int)LotteryProto.LotteryServerType.ELottery_Indo2:
                sLotteryType = "INDOLOTERE 17.30";
                break;
        }
        return sLotteryType;
    }

    /// <summary>
    /// Divides by 10000 like SetDecimalText but uses default float formatting, so trailing zeros
    /// are dropped: 25000 gives "2.5x" and 10000 gives "1x". Either branch yields that float text
    /// followed by "x". The alignment is reset to MiddleCenter on every call, overriding any
    /// setting from the inspector.
    /// </summary>
    public static void SetOddsText(Text label, int value)
    {
        string ss = (value / 10000f).ToString();

        if (ss.Length <= 5)
        {
            label.text = (value / 10000f).ToString() + "x";
        }
        else
        {
            label.text = ss + "x";
        }

        label.alignment = TextAnchor.MiddleCenter;
    }

    public static void hho()
    {
    }

    private void RefreshDisplay()
    {
    }

    private void ClearDisplay()
    {
    }

    /// <summary>
    /// Each call allocates a fresh object, so callers can change the result without affecting one
    /// another. Its fields keep whatever defaults roomOdds gives them.
    /// </summary>
    public static LotteryProto.roomOdds GetRoomOdds(int iUserRoomID, int roomId)
    {
        LotteryProto.roomOdds odds = new LotteryProto.roomOdds();
        return odds;
    }

    /// <summary>
    /// Argument order decides which label gets which value: amount1 goes to the deposit label,
    /// amount2 to cost and amount3 to win, matching SetAmountTexts.
    /// </summary>
    public void SetAmountTexts_1(Text p_strDeposit, Text p_strCost, Text p_strWin, long amount1, long amount2, long amount3)
    {
        p_strDeposit.text = TextUtility.FormatNumber(amount1);
        p_strCost.text = TextUtility.FormatNumber(amount2);
        p_strWin.text = TextUtility.FormatNumber(amount3);
    }

    public static void bewm()
    {
    }

    /// <summary>
    /// Same behaviour as SetOddsText.
    /// </summary>
    public static void SetOddsText_1(Text label, int value)
    {
        string ss = (value / 10000f).ToString();

        if (ss.Length <= 5)
        {
            label.text = (value / 10000f).ToString() + "x";
        }
        else
        {
            label.text = ss + "x";
        }

        label.alignment = TextAnchor.MiddleCenter;
    }

    /// <summary>
    /// This is the single-label form of the amount formatting. SetAmountText_1, _2 and _3 format
    /// identically, so the output does not depend on which one a caller uses.
    /// </summary>
    public static void SetAmountText(Text label, long longValue)
    {
        label.text = TextUtility.FormatNumber(longValue);
    }

    public static void SetAmountText_1(Text label, long longValue)
    {
        label.text = TextUtility.FormatNumber(longValue);
    }

    public static void bewj()
    {
    }

    /// <summary>
    /// Same four-decimal scaling as SetDecimalText, shown with three decimals.
    /// </summary>
    public static void SetDecimalText_1(Text label, int value)
    {
        label.text = (value / 10000f).ToString("f3");
    }

    public static void bewl()
    {
    }

    public static void SetAmountText_2(Text label, long longValue)
    {
        label.text = TextUtility.FormatNumber(longValue);
    }

    public static void SetAmountText_3(Text label, long longValue)
    {
        label.text = TextUtility.FormatNumber(longValue);
    }

    /// <summary>
    /// Like GetRoomOdds, always returns a new roomOdds and ignores both IDs.
    /// </summary>
    public static LotteryProto.roomOdds GetRoomOdds_1(int iUserRoomID, int roomId)
    {
        LotteryProto.roomOdds odds = new LotteryProto.roomOdds();
        return odds;
    }
}
