using UnityEngine;

/// <summary>
/// The lottery bet-history list; HisBetInfo is one bet entry of it.
/// </summary>
public class UIGame40HisBetList : MonoBehaviour
{
    public class HisBetInfo
    {
        public int parentType;
    }
}

/// <summary>
/// The lottery details page; DetailsInfo is one entry of it.
/// </summary>
public class UILotteryDetailsPage : MonoBehaviour
{
    public class DetailsInfo
    {
        public int parentType;
    }
}

/// <summary>
/// Pool of the rows of the lottery lists; ItemType is the kind of row.
/// </summary>
public class LotteryItemPool : MonoBehaviour
{
    public enum ItemType
    {
        Money,
        Title,
    }
}
