// Part of the game server stand-in: the five-dragon slot's messages. A spin costs its bet and pays
// NextWin with the symbols held in Symbols; auto play toggles between AutoTimes and off; the server
// keeps the request sequence and the four jackpot pools. No slot rules.
using ClientProto;
using UnityEngine;
using static Dragons5Proto;

namespace GameServerStandIn
{
    public sealed partial class GameServer
    {
        /// <summary>The symbols of the next spins.</summary>
        public int[] Symbols = { 1, 2, 3, 4, 5, 6, 7, 8, 9, 1, 2, 3, 4, 5, 6 };

        /// <summary>What the next spin pays, in the server's amounts (hundredths).</summary>
        public long NextWin;

        /// <summary>The auto spins granted when auto play is asked for.</summary>
        public int AutoTimes = 5;

        /// <summary>The jackpot pools: grand, major, minor, mini.</summary>
        public long[] Pools = { 500000, 100000, 20000, 5000 };

        /// <summary>The slot's bet, in tenths (10 is a bet of 1 on each line).</summary>
        public int SlotBet = 10;

        static SC_GAME_MESSAGE Message(int subCmd, int sequence, object body)
        {
            return new SC_GAME_MESSAGE { subCmd = subCmd, sequence = sequence, body = JsonUtility.ToJson(body) };
        }

        SC_GAME_MESSAGE GameInfo(Session session)
        {
            var info = new SC_SUBS_GAME_INFO
            {
                sessionKey = "slot-" + session.account.id,
                sessionName = session.account.name,
                bIsMyPlay = true,
                playerState = jm.enPlayerState_Sit,
                gameInfo = string.Empty,
                bet = SlotBet,
                jetton = session.account.coin,
                GrandScore = Pools[0],
                MajorScore = Pools[1],
                MinorScore = Pools[2],
                MiniScore = Pools[3],
            };
            session.sequence = 0;
            return Message(SUB_GAME_INFO, 0, info);
        }

        object AnswerSlot(Session session, CS_GAME_MESSAGE message)
        {
            AccountBaseInfo account = session.account;
            if (account == null)
                return null;
            lock (accounts)
            {
                switch (message.subCmd)
                {
                    case SUB_GAME_START:
                        var start = JsonUtility.FromJson<CS_SUBS_GAME_START>(message.body);
                        account.coin += NextWin - (long)start.iBet * start.LineCount * 10;
                        session.lastWin = NextWin;
                        return Message(SUB_GAME_START, ++session.sequence, new SC_SUBS_GAME_START { symbols = Symbols, totalWin = NextWin, curJetton = account.coin });
                    case SUB_SET_AUTO_TIMES:
                        session.auto = !session.auto;
                        return Message(SUB_SET_AUTO_TIMES, ++session.sequence, new SC_SUBS_SET_AUTO_TIMES { autoTimes = session.auto ? AutoTimes : 0 });
                    case SUB_TURNOVER_DRAGON:
                        var turn = JsonUtility.FromJson<CS_SUBS_GAME_JACKPOT_TURNOVER_DRAGON>(message.body);
                        return Message(SUB_TURNOVER_DRAGON, ++session.sequence, new SC_SUBS_GAME_JACKPOT_TURNOVER_DRAGON { posX = turn.posX, dragonSeqIndex = turn.dragonSeqIndex, dragon = 1, curJetton = account.coin });
                    case SUB_GAMBLE_SELECT:
                        return Message(SUB_GAMBLE_SELECT, 0, new Gamble_Scene { cardColorHistory = new int[0], GambleAmount = session.lastWin });
                    case SUB_JACKPOT_POOL_QUERY:
                        return Message(SUB_JACKPOT_POOL, 0, new SC_SUBS_UPDATE_JACKPOT_POOL { GrandScore = Pools[0], MajorScore = Pools[1], MinorScore = Pools[2], MiniScore = Pools[3] });
                }
            }
            return null;
        }
    }
}
