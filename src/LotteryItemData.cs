/*
 * Layout record for one row of a vertically scrolling lottery list. It holds the row's top y, its
 * height, the data it was built from and a pooled GameObject slot. Every constructor negates the
 * given position so rows stack downward: ypos 300 gives y -300, and the bottom edge is y - length.
 * The range checks test a row against a window given as (top, bot), with top above bot, to decide
 * whether the row falls inside it or straddles one of its edges.
 */
using ClientProto;
using LotteryProto;
using UnityEngine;

public class LotteryItemData
{
    /// <summary>
    /// Top edge, stored as a negative offset.
    /// </summary>
    public float y;
    /// <summary>
    /// Row height: 116 from the HisBetInfo, oneBet and details constructors, 100 from the history
    /// and id constructors.
    /// </summary>
    public float length;
    public GameObject itemObject = null;
    public UIGame40HisBetList.HisBetInfo hisBetInfo = null;
    public UILotteryDetailsPage.DetailsInfo detailsInfo = null;
    public oneBetHistory_Lottery historyInfo = null;
    public oneBet betInfo = null;
    public int parentType;
    public long id;
    public long timeStamp;
    public long nextDraw;
    /// <summary>
    /// Every constructor overwrites this except the details one, so details rows stay Money.
    /// </summary>
    public LotteryItemPool.ItemType itemType = LotteryItemPool.ItemType.Money;

    /// <summary>
    /// The height is 116 whatever info.parentType is; only the GetHistory* helpers switch to 100.
    /// </summary>
    public LotteryItemData(float ypos, UIGame40HisBetList.HisBetInfo info, LotteryItemPool.ItemType itemType = LotteryItemPool.ItemType.Title)
    {
        this.hisBetInfo = info;
        this.itemType = itemType;
        this.y = ypos * -1f;
        this.length = 116f;
        this.parentType = info.parentType;
    }

    /// <summary>
    /// 116 when detailsInfo.parentType is above 0, otherwise 100. For example, y = -200 gives -316 or
    /// -300. detailsInfo must be set, so only rows built from details info can call this.
    /// </summary>
    public float GetDetailsBottom()
    {
        bool flag = this.detailsInfo.parentType > 0;
        float result;
        if (flag)
        {
            result = this.y - 116f;
        }
        else
        {
            result = this.y - 100f;
        }
        return result;
    }

    /// <summary>
    /// Strict comparisons. With y -200 and length 116, the bottom is -316, which lies inside a
    /// window of (-300, -500).
    /// </summary>
    public bool IsBottomInside(float top, float bot)
    {
        bool flag = this.GetBottom() < top && this.GetBottom() > bot;
        return flag;
    }

    /// <summary>
    /// True when either window edge lies strictly between the row's top and bottom. With y -200,
    /// bottom -316 and top -250, it returns true. A row lying wholly inside the window returns
    /// false, so use this together with the inside checks.
    /// </summary>
    public bool ContainsEdge(float top, float bot)
    {
        bool flag = this.y > top && top > this.GetBottom();
        if (flag)
        {
            return true;
        }
        bool flag2 = this.y > bot && bot > this.GetBottom();
        return flag2;
    }

    /// <summary>
    /// Uses hisBetInfo.parentType, not length, so it needs hisBetInfo and only works for rows built
    /// from HisBetInfo.
    /// </summary>
    public float GetHistoryBottom()
    {
        bool flag = this.hisBetInfo.parentType > 0;
        float result;
        if (flag)
        {
            result = this.y - 116f;
        }
        else
        {
            result = this.y - 100f;
        }
        return result;
    }

    /// <summary>
    /// Same result as GetHistoryBottom.
    /// </summary>
    public float GetHistoryEnd()
    {
        bool flag = this.hisBetInfo.parentType > 0;
        float result;
        if (flag)
        {
            result = this.y - 116f;
        }
        else
        {
            result = this.y - 100f;
        }
        return result;
    }

    /// <summary>
    /// Money gives parentType -1. Any other type gives its enum value plus one, so a value of 2
    /// gives 3.
    /// </summary>
    public LotteryItemData(float ypos, oneBet info, LotteryItemPool.ItemType itemType)
    {
        this.betInfo = info;
        this.itemType = itemType;
        this.y = ypos * -1f;
        this.length = 116f;
        bool flag = itemType == LotteryItemPool.ItemType.Money;
        if (flag)
        {
            this.parentType = -1;
        }
        else
        {
            this.parentType = (int)(itemType + 1);
        }
    }

    /// <summary>
    /// Same result as GetDetailsBottom.
    /// </summary>
    public float GetDetailsEnd()
    {
        bool flag = this.detailsInfo.parentType > 0;
        float result;
        if (flag)
        {
            result = this.y - 116f;
        }
        else
        {
            result = this.y - 100f;
        }
        return result;
    }

    /// <summary>
    /// Uses the stored length. For example, y -300 with length 100 gives -400.
    /// </summary>
    public float GetBottom()
    {
        return this.y - this.length;
    }

    /// <summary>
    /// Same test as IsBottomInside.
    /// </summary>
    public bool BottomInRange(float top, float bot)
    {
        float bottom = this.GetBottom();
        return bottom < top && bottom > bot;
    }

    /// <summary>
    /// Same test as ContainsEdge.
    /// </summary>
    public bool SpansEdge(float top, float bot)
    {
        bool coversTop = this.y > top && top > this.GetBottom();
        bool coversBot = this.y > bot && bot > this.GetBottom();
        return coversTop || coversBot;
    }

    public LotteryItemData(float ypos, oneBetHistory_Lottery info, int parentType, LotteryItemPool.ItemType itemType)
    {
        this.historyInfo = info;
        this.itemType = itemType;
        this.y = ypos * -1f;
        this.length = 100f;
        this.parentType = parentType;
    }

    /// <summary>
    /// Strict comparisons, so a top that sits exactly on a window edge counts as outside.
    /// </summary>
    public bool IsTopInside(float top, float bot)
    {
        bool flag = this.y < top && this.y > bot;
        return flag;
    }

    /// <summary>
    /// Sets no payload object. parentType defaults to -1 and itemType to Money.
    /// </summary>
    public LotteryItemData(float ypos, long id, long time_stamp, long next_draw, int parentType = -1, LotteryItemPool.ItemType itemType = LotteryItemPool.ItemType.Money)
    {
        this.itemType = itemType;
        this.id = id;
        this.timeStamp = time_stamp;
        this.nextDraw = next_draw;
        this.parentType = parentType;
        this.y = ypos * -1f;
        this.length = 100f;
    }

    /// <summary>
    /// Same test as IsTopInside.
    /// </summary>
    public bool TopInRange(float top, float bot)
    {
        return this.y < top && this.y > bot;
    }

    /// <summary>
    /// Same as GetBottom.
    /// </summary>
    public float GetEnd()
    {
        return this.y - this.length;
    }

    /// <summary>
    /// Details rows are 116 tall, whatever parentType says. The Get*Bottom helpers pick 100 or 116
    /// separately.
    /// </summary>
    public LotteryItemData(float ypos, UILotteryDetailsPage.DetailsInfo info)
    {
        // itemType is not assigned here, so it keeps its Money default.
        this.detailsInfo = info;
        this.y = ypos * -1f;
        this.length = 116f;
        this.parentType = info.parentType;
    }
}
