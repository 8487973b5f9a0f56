/*
 * Keeps a single TCP connection. NewConnecting closes any old socket and starts a background
 * thread that connects and then loops in Read, turning each frame into a Dispatch call queued for
 * the main thread. Nothing queued runs until Update drains the queue, so events and handlers run
 * on the thread that calls Update, and ReconnectAt also fires only from Update. Send writes a
 * frame synchronously on the caller's thread. Init resets handlers, events and queued work, so
 * handlers must be registered again after it.
 */
using System;
using System.Buffers.Binary;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;

/// <summary>
/// The client's socket layer: one TCP connection to the game server. A frame is a big-endian int32
/// length of what follows, an int32 command id and the JSON body. Connecting and reading run on
/// threads; Update hands their results to the main thread: the Connected/ConnectedFailed events and
/// the handler set for each command id.
/// </summary>
public static class NetClient
{
    public static event Action<bool> Connected;
    public static event Action<string> ConnectedFailed;

    /// <summary>True while the app is in the background.</summary>
    public static bool isInActive;

    internal static bool cannotConnect;
    private static TcpClient _client;
    private static string _ip;
    private static int _port;
    /// <summary>
    /// -1 means no reconnect is pending; otherwise Update reconnects once this realtimeSinceStartup
    /// time is reached.
    /// </summary>
    private static float _reconnectAt = -1;
    /// <summary>
    /// Filled by the connect and read threads and drained only in Update.
    /// </summary>
    private static readonly ConcurrentQueue<Action> _mainThread = new ConcurrentQueue<Action>();
    private static readonly Dictionary<int, Action<string>> _handlers = new Dictionary<int, Action<string>>();

    public static void Init()
    {
        Close();
        Connected = null;
        ConnectedFailed = null;
        _handlers.Clear();
        // Discards results still queued from an earlier connection.
        while (_mainThread.TryDequeue(out _))
        {
        }
        cannotConnect = false;
    }

    public static void SetCannotConnect(bool value)
    {
        cannotConnect = value;
    }

    public static void SetHandler(int cmd, Action<string> handler)
    {
        // The indexer replaces any earlier handler for the same id.
        _handlers[cmd] = handler;
    }

    public static void NewConnecting(string ip, int port)
    {
        Close();
        _ip = ip;
        _port = port;
        // Clearing the pending time makes a reconnect started from Update fire once, not on every
        // later frame.
        _reconnectAt = -1;
        // The thread keeps this local client, so a later NewConnecting that replaces _client does
        // not change which socket it reads.
        TcpClient client = new TcpClient();
        _client = client;
        new Thread(() =>
        {
            try
            {
                client.Connect(ip, port);
            }
            catch (Exception e)
            {
                // On failure both events fire, Connected(false) first. No retry is set here; only
                // ReconnectAt brings one.
                _mainThread.Enqueue(() =>
                {
                    Connected?.Invoke(false);
                    ConnectedFailed?.Invoke(e.Message);
                });
                return;
            }
            _mainThread.Enqueue(() => Connected?.Invoke(true));
            Read(client);
        }) { IsBackground = true }.Start();
    }

    private static void Read(TcpClient client)
    {
        try
        {
            Stream stream = client.GetStream();
            byte[] head = new byte[8];
            while (true)
            {
                stream.ReadExactly(head, 0, 4);
                // The length counts the command id plus the body: a 10-byte body gives 14, the id
                // comes from frame bytes 0 to 3 and the JSON from bytes 4 to 13. A length under 4
                // throws here and ends the loop through the catch.
                int length = BinaryPrimitives.ReadInt32BigEndian(head);
                byte[] frame = new byte[length];
                stream.ReadExactly(frame, 0, length);
                int cmd = BinaryPrimitives.ReadInt32BigEndian(frame);
                string json = Encoding.UTF8.GetString(frame, 4, length - 4);
                _mainThread.Enqueue(() => Dispatch(cmd, json));
            }
        }
        catch (Exception e)
        {
            // Only the current connection reports its end; a socket closed by Close or
            // NewConnecting ends silently.
            if (client == _client)
            {
                // ReadExactly throws EndOfStreamException when the stream ends, which is reported
                // as closed by the server.
                _mainThread.Enqueue(() => ConnectedFailed?.Invoke(e is EndOfStreamException ? "closed by the server" : e.Message));
            }
        }
    }

    private static void Dispatch(int cmd, string json)
    {
        if (_handlers.TryGetValue(cmd, out Action<string> handler))
        {
            handler(json);
        }
        else
        {
            Debug.LogWarning("No handler for command " + cmd);
        }
    }

    public static void Update()
    {
        while (_mainThread.TryDequeue(out Action action))
        {
            action();
        }
        if (_reconnectAt != -1 && Time.realtimeSinceStartup >= _reconnectAt)
        {
            NewConnecting(_ip, _port);
        }
    }

    /// <summary>Connects to the same server again at that time (realtimeSinceStartup).</summary>
    public static void ReconnectAt(float time)
    {
        _reconnectAt = time;
    }

    /// <summary>Drops the connection; ReconnectAt's time brings it back.</summary>
    public static void Disconnect()
    {
        Close();
    }

    public static bool Send(int cmd, object body)
    {
        TcpClient client = _client;
        if (client == null || !client.Connected)
        {
            Debug.LogError("Send " + cmd + ": not connected");
            return false;
        }
        // A string body is sent as it is; any other object is serialized with JsonUtility.
        byte[] json = Encoding.UTF8.GetBytes(body as string ?? JsonUtility.ToJson(body));
        byte[] frame = new byte[8 + json.Length];
        // The length field matches what Read expects: the body "{}" makes a 10-byte frame with
        // length 6.
        BinaryPrimitives.WriteInt32BigEndian(frame, 4 + json.Length);
        BinaryPrimitives.WriteInt32BigEndian(frame.AsSpan(4), cmd);
        json.CopyTo(frame, 8);
        try
        {
            // The lock keeps two Sends on one client from interleaving their bytes on the stream.
            lock (client)
            {
                client.GetStream().Write(frame, 0, frame.Length);
            }
            return true;
        }
        catch (Exception e)
        {
            Debug.LogError("Send " + cmd + ": " + e.Message);
            return false;
        }
    }

    private static void Close()
    {
        TcpClient client = _client;
        // _client is cleared before closing, so the reader's failure on this socket is recognized
        // as stale.
        _client = null;
        client?.Close();
    }
}
