using System;

namespace TexaspokerProto
{
    /// <summary>
    /// A player's action in a Texas hand.
    /// </summary>
    public enum enTPBetState
    {
        enTPBetState_ALLIN,
        enTPBetState_BET,
        enTPBetState_RAISE,
        enTPBetState_BIGBLIND,
        enTPBetState_SMALLBLIND,
        enTPBetState_CHECK,
        enTPBetState_CALL,
        enTPBetState_FOLD,
        enTPBetState_BIGBLIND_NEWPLAYER,
    }

    /// <summary>
    /// A seat in a replayed hand; betState 1 is a fold.
    /// </summary>
    [Serializable]
    public class hisMemberInfo
    {
        public bool bIsSet;
        public int[] handCards;
        public string icon;
        public long winJetton;
        public int iChairId;
        public bool bIsPlay;
        public string name;
        public long feeJetton;
        public int betState;
    }

    /// <summary>
    /// A player at the showdown: the five cards of the best hand and the hole cards.
    /// </summary>
    [Serializable]
    public class CmpPlayer
    {
        public int[] cardList;
        public int[] holeCards;
    }

    /// <summary>
    /// A pot's result for a player: 1 won, 0 lost.
    /// </summary>
    [Serializable]
    public class PotCmpRes
    {
        public int winNoticeType;
    }
}

/// <summary>
/// A seat's view: playing at the table or watching it.
/// </summary>
public enum EnPlayerMode
{
    enPlayerMode_Game,
    enPlayerMode_Watch,
}

/// <summary>
/// The chip shown for a bet.
/// </summary>
public enum ePlayerBetType
{
    BIG_BLIND,
    RIASE,
    MIN_BLIND,
    CHECK,
    CALL,
    FOLD,
}

/// <summary>
/// The way chips fly from a seat.
/// </summary>
public enum ChipActionType
{
    FOLD,
}
