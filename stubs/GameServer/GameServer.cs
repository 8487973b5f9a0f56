// Stand-in for the game server, on 127.0.0.1 only (port 0 = any free port). It serves the server
// list over HTTP and the client's socket protocol (int32 length, int32 command id, JSON body), and
// answers each request the client sends with the reply the client handles, filled from what it holds
// (accounts, rooms, lists) or from the request. It keeps no game rules.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using ClientProto;
using UnityEngine;

namespace GameServerStandIn
{
    public sealed partial class GameServer : IDisposable
    {
        readonly TcpListener game = new TcpListener(IPAddress.Loopback, 0);
        readonly TcpListener http = new TcpListener(IPAddress.Loopback, 0);
        readonly List<TcpClient> clients = new List<TcpClient>();

        /// <summary>How many client connections were accepted.</summary>
        public int Accepted;
        readonly List<(int cmd, string json)> received = new List<(int, string)>();
        readonly Dictionary<string, AccountBaseInfo> accounts = new Dictionary<string, AccountBaseInfo>();

        /// <summary>Announcement text the server list points at; none when null.</summary>
        public string Announcement;

        /// <summary>Jackpot winner groups by game id ("4" Texas, "5" Domino).</summary>
        public readonly Dictionary<string, JackPotGroup[]> Jackpots = new Dictionary<string, JackPotGroup[]>
        {
            ["4"] = new[] { new JackPotGroup { jackPotType = 1, nextSaveIndex = 1, itemList = new[] {
                new JackPotItem { date = "2026-12-10", name = "Ayu", win = 500000, roomId = 101 },
                new JackPotItem { date = "2026-12-08", name = "Budi", win = 420000, roomId = 102 } } } },
            ["5"] = new[] { new JackPotGroup { jackPotType = 2, nextSaveIndex = 0, itemList = new[] {
                new JackPotItem { date = "2026-12-09", name = "Citra", win = 90000, roomId = 201 } } } },
        };

        /// <summary>Quick-seat offers by game id.</summary>
        public readonly Dictionary<string, QuickSeatOpenThing[]> QuickSeats = new Dictionary<string, QuickSeatOpenThing[]>
        {
            ["42"] = new[]
            {
                new QuickSeatOpenThing { roomType = 2, maxPlayer = 4, isFast = false },
                new QuickSeatOpenThing { roomType = 2, maxPlayer = 4, isFast = true },
                new QuickSeatOpenThing { roomType = 3, maxPlayer = 2, isFast = false },
            },
        };

        /// <summary>Coins of a new account.</summary>
        public long StartCoin = 100000;

        /// <summary>Whether the bank rule keeps a new account from buying chips (the purchase
        /// path stays closed unless a test opens it).</summary>
        public bool BankRule = true;

        /// <summary>A room: its game, limits and members.</summary>
        public sealed class Room
        {
            public string gameid;
            public long minGold, maxGold, bigBlind;
            public List<RoomMember> members = new List<RoomMember>();
        }

        /// <summary>Rooms by id.</summary>
        public readonly Dictionary<string, Room> Rooms = new Dictionary<string, Room>
        {
            ["room1"] = new Room { gameid = "4", minGold = 100, maxGold = 5000, bigBlind = 50 },
            ["gaple1"] = new Room { gameid = "42", minGold = 1000, maxGold = 20000 },
            ["dragon1"] = new Room { gameid = "17", minGold = 0, maxGold = 0 },
        };

        public GameServer()
        {
            game.Start();
            http.Start();
            new Thread(AcceptGame) { IsBackground = true }.Start();
            new Thread(AcceptHttp) { IsBackground = true }.Start();
        }

        public int Port { get { return ((IPEndPoint)game.LocalEndpoint).Port; } }

        public string ServerListUrl { get { return "http://127.0.0.1:" + ((IPEndPoint)http.LocalEndpoint).Port + "/server.dat"; } }

        /// <summary>The requests received so far, as (command id, JSON body).</summary>
        public List<(int cmd, string json)> Received
        {
            get { lock (received) return new List<(int, string)>(received); }
        }

        public void Dispose()
        {
            game.Stop();
            http.Stop();
            CloseClients();
        }

        /// <summary>Drops every client connection.</summary>
        public void CloseClients()
        {
            lock (clients)
            {
                foreach (TcpClient c in clients)
                    c.Close();
                clients.Clear();
            }
        }

        /// <summary>Pushes a message to every connected client.</summary>
        public void Push(int cmd, object body)
        {
            RememberOffer(body);
            lock (clients)
                foreach (TcpClient c in clients)
                    Send(c, cmd, body);
        }

        static void Send(TcpClient client, int cmd, object body)
        {
            byte[] json = Encoding.UTF8.GetBytes(body as string ?? JsonUtility.ToJson(body));
            byte[] frame = new byte[8 + json.Length];
            BinaryPrimitives.WriteInt32BigEndian(frame, 4 + json.Length);
            BinaryPrimitives.WriteInt32BigEndian(frame.AsSpan(4), cmd);
            json.CopyTo(frame, 8);
            try
            {
                lock (client)
                    client.GetStream().Write(frame, 0, frame.Length);
            }
            catch (Exception)
            {
            }
        }

        void AcceptGame()
        {
            try
            {
                while (true)
                {
                    TcpClient client = game.AcceptTcpClient();
                    lock (clients)
                    {
                        clients.Add(client);
                        Accepted++;
                    }
                    new Thread(() => Serve(client)) { IsBackground = true }.Start();
                }
            }
            catch (Exception)
            {
                // The listener was stopped.
            }
        }

        void Serve(TcpClient client)
        {
            try
            {
                Stream stream = client.GetStream();
                byte[] head = new byte[4];
                var session = new Session();
                while (true)
                {
                    stream.ReadExactly(head, 0, 4);
                    byte[] frame = new byte[BinaryPrimitives.ReadInt32BigEndian(head)];
                    stream.ReadExactly(frame, 0, frame.Length);
                    int cmd = BinaryPrimitives.ReadInt32BigEndian(frame);
                    string json = Encoding.UTF8.GetString(frame, 4, frame.Length - 4);
                    lock (received)
                        received.Add((cmd, json));
                    object reply = Answer(cmd, json, session, out int replyCmd);
                    if (reply != null)
                        Send(client, replyCmd, reply);
                    if (reply is SC_CMD_ROOM_ENTER_body enter && enter.result == 0 && enter.gameid == "17")
                        Send(client, (int)Cmd.CMD_Sent.CMD_GAME_MESSAGE, GameInfo(session));
                }
            }
            catch (Exception)
            {
                client.Close();
            }
        }

        /// <summary>The reply to one request, or null when the request has none.</summary>
        /// <summary>What the server knows of one connection.</summary>
        sealed class Session
        {
            public AccountBaseInfo account;
            public int sequence;
            public int autoLeft;
            public int freeLeft;
            public long lastWin;
        }

        object Answer(int cmd, string json, Session session, out int replyCmd)
        {
            replyCmd = cmd;
            AccountBaseInfo account = session.account;
            switch (cmd)
            {
                case (int)Cmd.CMD_Sent.CMD_GAME_MESSAGE:
                    return AnswerSlot(session, JsonUtility.FromJson<Dragons5Proto.CS_GAME_MESSAGE>(json));
                case (int)Cmd.CMD_Sent.CMD_LOGIN:
                    SC_CMD_LOGIN_body login = Login(JsonUtility.FromJson<CS_CMD_LOGIN_body>(json));
                    session.account = login.account;
                    return login;
                case (int)Cmd.CMD_Sent.CMD_GAME6_OP:
                    if (JsonUtility.FromJson<Poker7Proto.CS_GAME6_OP>(json).op != "refresh")
                        return null;
                    replyCmd = (int)Cmd.CMD_Sent.CMD_GAME6_STATUS;
                    long credit = account?.coin ?? 0;
                    return new Poker7Proto.SC_SUBS_GAME_STATUS
                    {
                        nowPlayer = new Poker7Proto.PlayerStatus { totalJetton = credit, betLists = new int[0], allPacketJetton = credit },
                        bBet = new int[0],
                        gameStatus = Game6State.enGameState_noStart,
                    };
                case (int)Cmd.CMD_Sent.CMD_QUICKSEAT_INFO:
                    string game = JsonUtility.FromJson<CS_CMD_QUICKSEAT_INFO>(json).gameid;
                    lock (QuickSeats)
                    {
                        QuickSeats.TryGetValue(game, out QuickSeatOpenThing[] offers);
                        return new SC_CMD_QUICKSEAT_INFO_body { gameid = game, openThings = offers ?? new QuickSeatOpenThing[0] };
                    }
                case (int)Cmd.CMD_Sent.CMD_ROOM_ENTER:
                    return EnterRoom(JsonUtility.FromJson<CS_CMD_ROOM_ENTER>(json), account);
                case (int)Cmd.CMD_Sent.CMD_ROOM_SITDOWN:
                    return SitDown(JsonUtility.FromJson<CS_CMD_ROOM_SITDOWN>(json).body, account);
                case (int)Cmd.CMD_Sent.CMD_ADD_CHIPS:
                    long take = JsonUtility.FromJson<CS_CMD_ADD_CHIPS>(json).takeInJetton;
                    lock (accounts)
                    {
                        bool enough = account != null && account.coin >= take;
                        if (enough)
                            account.coin -= take;
                        return new SC_CMD_ADD_CHIPS { result = enough ? 0 : 1, coin = account?.coin ?? 0 };
                    }
                case (int)Cmd.CMD_Sent.CMD_QUERY_JACKPOT_WINLIST:
                    string gameId = JsonUtility.FromJson<CS_CMD_QUERY_JACKPOT_WINLIST>(json).gameId;
                    lock (Jackpots)
                    {
                        Jackpots.TryGetValue(gameId, out JackPotGroup[] groups);
                        return new SC_CMD_QUERY_JACKPOT_WINLIST { body = new SC_CMD_QUERY_JACKPOT_WINLIST_body { gameId = gameId, jackpotGroupList = groups } };
                    }
            }
            return null;
        }

        SC_CMD_ROOM_ENTER_body EnterRoom(CS_CMD_ROOM_ENTER request, AccountBaseInfo account)
        {
            lock (Rooms)
            {
                if (!Rooms.TryGetValue(request.roomid, out Room room) || account == null)
                    return new SC_CMD_ROOM_ENTER_body { result = 1, gameid = request.gameid };
                var info = new RoomInfo { roomid = request.roomid, fixRoomPrivate = JsonUtility.ToJson(new FixRoomTexasInfo { minGold = room.minGold, maxGold = room.maxGold, bigBlind = room.bigBlind }) };
                return new SC_CMD_ROOM_ENTER_body { gameid = room.gameid, roomInfo = info, members = room.members.ToArray() };
            }
        }

        SC_CMD_ROOM_SITDOWN SitDown(CS_CMD_ROOM_SITDOWN_body request, AccountBaseInfo account)
        {
            lock (Rooms)
            {
                if (!Rooms.TryGetValue(request.roomid, out Room room) || account == null || room.members.Exists(m => m.chair == request.chair))
                    return new SC_CMD_ROOM_SITDOWN { result = 1, chair = request.chair };
                room.members.Add(new RoomMember { id = account.id, name = account.name, chair = request.chair, jetton = request.takeInJetton });
                return new SC_CMD_ROOM_SITDOWN { chair = request.chair };
            }
        }

        SC_CMD_LOGIN_body Login(CS_CMD_LOGIN_body request)
        {
            lock (accounts)
            {
                if (!accounts.TryGetValue(request.account, out AccountBaseInfo account))
                {
                    account = new AccountBaseInfo { id = (1000 + accounts.Count).ToString(), icon = "1", coin = StartCoin, bankRule = BankRule };
                    account.name = "Guest" + account.id;
                    accounts[request.account] = account;
                }
                return new SC_CMD_LOGIN_body { result = 0, account = account };
            }
        }

        void AcceptHttp()
        {
            try
            {
                while (true)
                {
                    using (TcpClient client = http.AcceptTcpClient())
                    {
                        try
                        {
                            ServeHttp(client.GetStream());
                        }
                        catch (IOException)
                        {
                            // The client went away.
                        }
                    }
                }
            }
            catch (Exception)
            {
                // The listener was stopped.
            }
        }

        void ServeHttp(NetworkStream stream)
        {
            var reader = new StreamReader(stream, Encoding.ASCII);
            string[] request = (reader.ReadLine() ?? string.Empty).Split(' ');
            while (!string.IsNullOrEmpty(reader.ReadLine()))
            {
            }
            string path = request.Length > 1 ? request[1] : string.Empty;
            string announceUrl = ServerListUrl.Replace("server.dat", "announce.txt");
            string body = null;
            if (path == "/server.dat")
                body = "127.0.0.1:" + Port + "\n" + (Announcement != null ? announceUrl + "\n" : string.Empty);
            else if (path == "/announce.txt" && Announcement != null)
                body = Announcement;
            byte[] content = Encoding.UTF8.GetBytes(body ?? "not found");
            string head = "HTTP/1.1 " + (body != null ? "200 OK" : "404 Not Found") + "\r\nContent-Type: text/plain; charset=utf-8\r\nContent-Length: "
                + content.Length + "\r\nConnection: close\r\n\r\n";
            byte[] headBytes = Encoding.ASCII.GetBytes(head);
            stream.Write(headBytes, 0, headBytes.Length);
            stream.Write(content, 0, content.Length);
        }
    }
}
