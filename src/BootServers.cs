using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// The server-list half of Boot. The list is plain text: its first line names the game server as
/// ip:port, an optional second line the announcement's address. The setting SERVER_LIST_URL
/// (environment), when set, replaces the fixed addresses; the first list that arrives is used.
/// </summary>
public partial class Boot
{
    private bool _serversLoaded;

    IEnumerator WWWServers(string url)
    {
        url = Environment.GetEnvironmentVariable("SERVER_LIST_URL") ?? url;
        WWW list = new WWW(url);
        yield return list;

        if (list.error != null)
        {
            Debug.LogError(url + " : " + list.error);
            yield break;
        }
        string[] lines = list.text.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
        string[] address = lines.Length > 0 ? lines[0].Trim().Split(':') : new string[0];
        int port;
        if (address.Length != 2 || !int.TryParse(address[1], out port))
        {
            Debug.LogError(url + " : no server in the list");
            yield break;
        }
        if (_serversLoaded)
        {
            yield break;
        }
        _serversLoaded = true;
        StartConnect(address[0], port);
        if (lines.Length > 1)
        {
            StartCoroutine(WWWAnnounce(lines[1].Trim()));
        }
    }
}
