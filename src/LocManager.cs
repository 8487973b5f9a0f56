using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Languages of the text tables.
/// </summary>
public enum LanguageType
{
    KEY_EN,
    KEY_TH,
    KEY_IN,
}

/// <summary>
/// Keys of the client's texts; the value is the row's id in Resources/Language.json.
/// </summary>
public enum CommonTextKey
{
    KEY_NONE = 0,
    KEY_ROOMLIST_TAP_SAMLLEST = 1,
    KEY_ROOMLIST_TAP_SAMLL = 2,
    KEY_ROOMLIST_TAP_MEDIUM = 3,
    KEY_ROOMLIST_TAP_LARGE = 4,
    KEY_ROOMLIST_TAP_VIP = 5,
    KEY_NOTICE_TITLE = 6,
    KEY_BACKPAGE_BACK_MAKESURE = 7,
}

/// <summary>
/// Five-dragon texts.
/// </summary>
public enum Game17TextKey
{
    KEY_GAME17_TIPS_COIN_SHORTAGE = 601,
    KEY_GAME17_FREEGAME_LEAVE_LIMIT = 602,
}

/// <summary>
/// Five-dragon sounds; a clip is named after its key.
/// </summary>
public enum Game17SoundKey
{
    FIVEDRAGON_CREDIT_CHANGE,
}

/// <summary>
/// Texas texts: the title and the hand names.
/// </summary>
public enum KEY_GAME4_CARDTYPE
{
    KEY_TITLE = 101,
    KEY_GAME4_CARDTYPE_ROYAL_FLUSH = 102,
    KEY_GAME4_CARDTYPE_STRAIGHT_FLUSH = 103,
    KEY_GAME4_CARDTYPE_4KIND = 104,
    KEY_GAME4_CARDTYPE_FULL_HOUSE = 105,
}

/// <summary>
/// Domino texts: the title and the win types.
/// </summary>
public enum KEY_GAME5
{
    KEY_TITLE = 201,
    KEY_GAME5_WIN_TYPE_SIX_GOD = 202,
    KEY_GAME5_WIN_TYPE_TWIN_SERIES = 203,
    KEY_GAME5_WIN_TYPE_BIG_SERIES = 204,
    KEY_GAME5_WIN_TYPE_SMALL_SERIES = 205,
}

/// <summary>
/// Texts of the shared pages.
/// </summary>
public enum LocalConstKey
{
    KEY_SEAT_HAVE_PLAYER = 301,
    KEY_TAKEMONEY_MIN_MAX_NOTICE = 302,
    KEY_TAKECOIN_BTN_BUY = 303,
    KEY_TAKECOIN_BTN_ADD = 304,
}

/// <summary>
/// Seven Poker sounds; a clip is named after its key.
/// </summary>
public enum Game6SoundKey
{
    SevenPoker_CLICK,
    SevenPoker_JIPPY_LOOP,
    SevenPoker_JIPPY_WIN,
    SevenPoker_CHIPS_MOVETO_TABLE,
    SevenPoker_GAME_BET,
    SevenPoker_GAME_FOLD,
    SevenPoker_CHIPS_REDEEM,
}

/// <summary>
/// Seven Poker texts of the score panel.
/// </summary>
public enum Game6TextKey
{
    KET_GAME6_TEXT_BET = 401,
    KEY_GAME6_TEXT_FUL = 402,
    KEY_GAME6_TEXT_CRDIT = 403,
}

namespace Core
{
    /// <summary>
    /// Seven Poker texts of the button bar.
    /// </summary>
    public enum Data
    {
        KEY_GAME6_INFO_NOCHIPS = 404,
        KEY_GAME6_BUTTON_BET = 405,
        KEY_GAME6_BUTTON_SAVE = 406,
    }
}

/// <summary>
/// Texas texts of the seat.
/// </summary>
public enum LocalizationTextData
{
    KEY_GAME4_SITDOWN_MONEY_NOT_ENOUGH = 501,
}

/// <summary>
/// Texas texts of the seat's chips; KEY_GAME4_FEE holds {MONEY}.
/// </summary>
public enum LocalizationKey
{
    KEY_GAME4_USER_GOLD_ALLIN = 502,
    KEY_GAME4_FEE = 503,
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
    private LanguageType _language = LanguageType.KEY_EN;

    private Dictionary<int, LocItem> _items;

    public LanguageType GetLanguage()
    {
        return _language;
    }

    public void SetLanguage(LanguageType language)
    {
        _language = language;
        GlobalEventNotify.GetInstance().Notify(5, language);
    }

    public string GetText(CommonTextKey key)
    {
        return Find((int)key);
    }

    public string GetText(LocType key)
    {
        return Find((int)key);
    }

    public string GetText(LocalizationTextData key)
    {
        return Find((int)key);
    }

    public string GetText(LocalizationKey key)
    {
        return Find((int)key);
    }

    public string GetString(KEY_GAME4_CARDTYPE key)
    {
        return Find((int)key);
    }

    public string GetString(KEY_GAME5 key)
    {
        return Find((int)key);
    }

    public string GetString(LocalConstKey key)
    {
        return Find((int)key);
    }

    public string GetText(Game6TextKey key)
    {
        return Find((int)key);
    }

    public string GetText(Core.Data key)
    {
        return Find((int)key);
    }

    public string GetText(Game17TextKey key)
    {
        return Find((int)key);
    }

    /// <summary>The sound clip of a five-dragon key.</summary>
    public string GetSoundName(Game17SoundKey key)
    {
        return key.ToString();
    }

    public string GetText(PointGame.PointGameTextKey key)
    {
        return Find((int)key);
    }

    /// <summary>The sound clip of a point-game key.</summary>
    public string GetSoundName(PointGameSoundKey key)
    {
        return key.ToString();
    }

    /// <summary>The sound clip of a Seven Poker key.</summary>
    public string GetSoundName(Game6SoundKey key)
    {
        return key.ToString();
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
            case LanguageType.KEY_TH:
                return row.thValue;
            case LanguageType.KEY_IN:
                return row.inValue;
            default:
                return row.enValue;
        }
    }
}
