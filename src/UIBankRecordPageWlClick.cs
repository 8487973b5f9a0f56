using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Handles a click on a record row: it reads the parent's "time" Text, keeps the part before the
/// first space, plays a sound and asks LobbyManager for bank records, with the first argument
/// chosen by the configured source.
/// </summary>
internal sealed class UIBankRecordPageWlClick : MonoBehaviour, IPointerClickHandler
{
    /// <summary>
    /// Starts as Lobby, the enum's zero value, until SetSource or SetFlag changes it.
    /// </summary>
    private RecordSource m_flag;

    internal enum RecordSource
    {
        Lobby,
        NumberGame
    }

    public UIBankRecordPageWlClick()
    {
    }

    internal void SetSource(UIBankRecordPageWlClick.RecordSource source)
    {
        this.m_flag = source;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // With no entered object, the click does nothing, not even the sound.
        if (eventData.pointerEnter != null)
        {
            // Needs a child named "time" with a Text component under the parent; otherwise Find or
            // GetComponent yields null and this line throws.
            string text = base.gameObject.transform.parent.Find("time").GetComponent<Text>().text;
            SoundManager.GetInstance().PlayAudioSource(LobbySoundKey.xz);
            string arg_8F_0 = text;
            char[] separator = new char[]
            {
                ' '
            };
            // Example: "abc def" becomes "abc"; text without a space stays whole, and empty text
            // stays empty.
            text = arg_8F_0.Split(separator)[0];
            switch (this.m_flag)
            {
                case UIBankRecordPageWlClick.RecordSource.Lobby:
                    LobbyManager.GetInstance().QueryBankRecord(67, text, 1);
                    break;
                case UIBankRecordPageWlClick.RecordSource.NumberGame:
                    Debug.Log("cur is number game 。。。。 ");
                    LobbyManager.GetInstance().QueryBankRecord(88, text, 1);
                    break;
            }
        }
    }

    internal void SetFlag(UIBankRecordPageWlClick.RecordSource source)
    {
        this.m_flag = source;
    }

    /// <summary>
    /// Repeats OnPointerClick step for step, but the event system only invokes OnPointerClick, so
    /// this runs only when called directly.
    /// </summary>
    public void HandleClick(PointerEventData eventData)
    {
        if (eventData.pointerEnter != null)
        {
            string text = base.gameObject.transform.parent.Find("time").GetComponent<Text>().text;
            SoundManager.GetInstance().PlayAudioSource(LobbySoundKey.xz);
            string arg_8F_0 = text;
            char[] separator = new char[]
            {
                ' '
            };
            text = arg_8F_0.Split(separator)[0];
            switch (this.m_flag)
            {
                case UIBankRecordPageWlClick.RecordSource.Lobby:
                    LobbyManager.GetInstance().QueryBankRecord(67, text, 1);
                    break;
                case UIBankRecordPageWlClick.RecordSource.NumberGame:
                    Debug.Log("cur is number game 。。。。 ");
                    LobbyManager.GetInstance().QueryBankRecord(88, text, 1);
                    break;
            }
        }
    }
}
