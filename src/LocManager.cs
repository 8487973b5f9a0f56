using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Languages of the text tables.
/// </summary>
public enum u
{
    KEY_EN,
    KEY_TH,
    KEY_IN,
}

/// <summary>
/// Keys of the client's texts; the value is the row's id in Resources/Language.json.
/// </summary>
public enum a
{
    KEY_NONE = 0,
    KEY_ROOMLIST_TAP_SAMLLEST = 1,
    KEY_ROOMLIST_TAP_SAMLL = 2,
    KEY_ROOMLIST_TAP_MEDIUM = 3,
    KEY_ROOMLIST_TAP_LARGE = 4,
    KEY_ROOMLIST_TAP_VIP = 5,
}

/// <summary>
/// Text keys of the Game10 labels; the value is the row's id in the same table.
/// </summary>
public enum LocType
{
}

[Serializable]
public class LocItem
{
    public int mID;
    public string enValue;
    public string thValue;
    public string inValue;
}

[Serializable]
public class LocTable
{
    public List<LocItem> rows;
}

/// <summary>
/// The client's texts in the current language. Changing the language raises GlobalEventNotify
/// event 5, on which the labels refresh.
/// </summary>
public class LocManager : LMMonoSingleton<LocManager>
{
    private u _language = u.KEY_EN;

    private Dictionary<int, LocItem> _items;

    public u buv()
    {
        return _language;
    }

    public void SetLanguage(u language)
    {
        _language = language;
        GlobalEventNotify.GetInstance().Notify(5, language);
    }

    public string buf(a key)
    {
        return Find((int)key);
    }

    public string GetText(LocType key)
    {
        return Find((int)key);
    }

    private string Find(int id)
    {
        if (_items == null)
        {
            _items = new Dictionary<int, LocItem>();
            foreach (LocItem item in JsonUtility.FromJson<LocTable>(Resources.Load<TextAsset>("Language").text).rows)
            {
                _items[item.mID] = item;
            }
        }
        LocItem row;
        if (!_items.TryGetValue(id, out row))
        {
            return null;
        }
        switch (_language)
        {
            case u.KEY_TH:
                return row.thValue;
            case u.KEY_IN:
                return row.inValue;
            default:
                return row.enValue;
        }
    }
}
