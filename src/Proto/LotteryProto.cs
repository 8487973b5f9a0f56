/*
 * Declares the lottery market ids and three serializable classes without fields.
 */
using System;

namespace LotteryProto
{
    /// <summary>
    /// The lottery markets.
    /// </summary>
    public enum LotteryServerType
    {
        /// <summary>
        /// Values start at 1, so an unset field (0) names no market.
        /// </summary>
        ELottery_China = 1,
        ELottery_Indo1 = 2,
        ELottery_Korea = 3,
        ELottery_Singapore = 4,
        ELottery_Singapore2 = 5,
        ELottery_Indo2 = 6,
    }

    [Serializable]
    public class roomOdds
    {
    }

    [Serializable]
    public class oneBet
    {
    }

    [Serializable]
    public class oneBetHistory_Lottery
    {
    }
}
