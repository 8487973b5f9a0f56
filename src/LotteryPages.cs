using UnityEngine;

/// <summary>
/// The lottery bet-history list; b is one bet entry of it.
/// </summary>
public class UIGame40HisBetList : MonoBehaviour
{
    public class b
    {
        public int bls;
    }
}

/// <summary>
/// The lottery details page; b is one entry of it.
/// </summary>
public class UILotteryDetailsPage : MonoBehaviour
{
    public class b
    {
        public int bls;
    }
}

/// <summary>
/// Pool of the rows of the lottery lists; a is the kind of row.
/// </summary>
public class LotteryItemPool : MonoBehaviour
{
    public enum a
    {
        Money,
        Title,
    }
}
