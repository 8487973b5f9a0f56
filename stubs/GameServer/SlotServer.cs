// Part of the game server stand-in: the five-dragon slot's messages. A spin costs its bet and pays
// NextWin with the symbols held in Symbols; auto play grants AutoTimes spins, counted down by the auto
// spins, or turns off while some are left; a chosen dragon gives the free spins of the last dragon
// offer pushed, which cost nothing. The player of a game message is found by its session key; the
// server keeps the request sequence and the four jackpot pools. No slot rules.
using System.Linq;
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

        /// <summary>The free spins of the last dragon offer pushed.</summary>
        int offeredFreeTimes;

        void RememberOffer(object body)
        {
            if (body is SC_GAME_MESSAGE message && message.subCmd == SUB_SMALLGAME_SELECT_DRAGON)
                offeredFreeTimes = JsonUtility.FromJson<SC_SUBS_GAME_SMALLGAME_SELECT_DRAGON>(message.body).rmaindSelectDragonTimes;
        }

        static string SessionKey(AccountBaseInfo account)
        {
            return "slot-" + account.id;
        }

        static SC_GAME_MESSAGE Message(int subCmd, int sequence, object body)
        {
            return new SC_GAME_MESSAGE { subCmd = subCmd, sequence = sequence, body = JsonUtility.ToJson(body) };
        }

        SC_GAME_MESSAGE GameInfo(Session session)
        {
            var info = new SC_SUBS_GAME_INFO
            {
                sessionKey = SessionKey(session.account),
                sessionName = session.account.name,
                bIsMyPlay = true,
                playerState = Game17PlayerState.enPlayerState_Sit,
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
            lock (accounts)
            {
                AccountBaseInfo account = accounts.Values.FirstOrDefault(a => SessionKey(a) == message.sessionKey);
                if (account == null)
                    return null;
                switch (message.subCmd)
                {
                    case SUB_GAME_START:
                        var start = JsonUtility.FromJson<CS_SUBS_GAME_START>(message.body);
                        if (session.freeLeft > 0)
                            session.freeLeft--;
                        else
                            account.coin -= (long)start.iBet * start.LineCount * 10;
                        if (start.bIsAuto && session.autoLeft > 0)
                            session.autoLeft--;
                        account.coin += NextWin;
                        session.lastWin = NextWin;
                        return Message(SUB_GAME_START, ++session.sequence, new SC_SUBS_GAME_START { symbols = Symbols, totalWin = NextWin, curJetton = account.coin });
                    case SUB_SET_AUTO_TIMES:
                        session.autoLeft = session.autoLeft > 0 ? 0 : AutoTimes;
                        return Message(SUB_SET_AUTO_TIMES, ++session.sequence, new SC_SUBS_SET_AUTO_TIMES { autoTimes = session.autoLeft });
                    case SUB_SELECT_DRAGON:
                        session.freeLeft = offeredFreeTimes;
                        return null;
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
