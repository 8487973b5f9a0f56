/*
 * Drives a quick-seat search page whose table-type and speed tab bars exist twice, in a horizontal
 * and a vertical layout, and every refresh updates both. ShowPage opens or reuses one cached
 * instance, and Open either asks LobbyManager for quick-seat info or uses what it already holds.
 * When info arrives, UpdateSpeedLimitOptions shows only the speed buttons that some open room
 * offers, and it corrects the shared selection indices kept as statics on UIQuickSeatPage. Search
 * sends those indices and locks both search buttons for one second.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace Game42
{
    class UIGame42QuickSeatPage : MonoBehaviour
    {
        /// <summary>
        /// Holds the single instance shown by ShowPage and reused on later opens. If the object has
        /// been destroyed, Unity's null comparison treats this as null, so a new window is created.
        /// </summary>
        static UIGame42QuickSeatPage _ptr = null;
        [Header("Horizontal")]
        [SerializeField] Button m_CloseBtnH;
        [SerializeField] Button m_SearchBtnH;
        [SerializeField] Button[] m_TableLimitTapBarH;
        [SerializeField] Button[] m_SpeedLimitTapBarH;

        [Header("Vertical")]
        [SerializeField] Button m_CloseBtnV;
        [SerializeField] Button m_SearchBtnV;
        [SerializeField] Button[] m_TableLimitTapBarV;
        [SerializeField] Button[] m_SpeedLimitTapBarV;

        /// <summary>
        /// Text colours for a selected tab (black) and an unselected tab (white), applied by
        /// SetOptionState.
        /// </summary>
        Color _textChooseBlack = new Color(0, 0, 0, 1);
        Color _textUnChooseWhite = new Color(1, 1, 1, 1);
        string _gameId = string.Empty;
        /// <summary>
        /// Real-time moment when the search buttons are re-enabled; -1 means no lock is pending.
        /// </summary>
        float _nextShowSearchButtonTime = -1;

        /// <summary>
        /// Marks a tab as chosen by showing its "Image" child and painting its "Text" child black.
        /// When not chosen, it hides the image and paints the text white. A missing child is
        /// skipped.
        /// </summary>
        void SetOptionState(Button tapBar, bool active)
        {
            var child = tapBar.transform.Find("Image");
            if (child != null)
            {
                if (active)
                    child.gameObject.SetActive(true);
                else
                    child.gameObject.SetActive(false);
            }
            child = tapBar.transform.Find("Text");
            if (child != null)
            {
                if (active)
                    child.GetComponent<Text>().color = _textChooseBlack;
                else
                    child.GetComponent<Text>().color = _textUnChooseWhite;
            }
        }
        internal static void ShowPage(string gameId)
        {
            if (_ptr != null)
            {
                _ptr.gameObject.SetActive(true);
                _ptr.Open(gameId);
            }
            else
            {
                // No live instance exists, so the window is created through UIManager, and the new
                // component becomes the cached instance before it is opened.
                var go = UIManager.ShowGameWindow(UIManager.UIGame42QuickSeatPage, GameConst.GameName.Gaple.ToString());
                if (go != null)
                {
                    _ptr = go.GetComponent<UIGame42QuickSeatPage>();
                    if (_ptr != null)
                    {
                        _ptr.Open(gameId);
                    }
                }
            }
        }
        void Update()
        {
            // Uses realtimeSinceStartup, so the one-second search lock set in OnSearchClick ends
            // even when Time.timeScale is zero.
            if (_nextShowSearchButtonTime > 0 && Time.realtimeSinceStartup > _nextShowSearchButtonTime)
            {
                _nextShowSearchButtonTime = -1;
                m_SearchBtnH.enabled = true;
                m_SearchBtnV.enabled = true;
            }
        }
        void Awake()
        {
            // The page is kept and reopened, so its handlers are added once, here.
            LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEventLis(19,
                OnQuickSeatInfoUpdated);
            for (int i = 0; i < m_TableLimitTapBarH.Length; i++)
            {
                // Copies the button into a per-iteration local, because a closure over the loop
                // variable i would see its final value on every click.
                var btn = m_TableLimitTapBarH[i];
                // The button's GameObject name must parse as an integer index; a non-numeric name
                // throws FormatException on every click.
                m_TableLimitTapBarH[i].onClick.AddListener(delegate () { OnTableLimitClick(int.Parse(btn.gameObject.name)); });
            }
            for (int i = 0; i < m_TableLimitTapBarV.Length; i++)
            {
                var btn = m_TableLimitTapBarV[i];
                m_TableLimitTapBarV[i].onClick.AddListener(delegate () { OnTableLimitClick(int.Parse(btn.gameObject.name)); });
            }

            for (int i = 0; i < m_SpeedLimitTapBarH.Length; i++)
            {
                var btn = m_SpeedLimitTapBarH[i];
                m_SpeedLimitTapBarH[i].onClick.AddListener(delegate () { OnSpeedLimitClick(int.Parse(btn.gameObject.name)); });
            }

            for (int i = 0; i < m_SpeedLimitTapBarV.Length; i++)
            {
                var btn = m_SpeedLimitTapBarV[i];
                m_SpeedLimitTapBarV[i].onClick.AddListener(delegate () { OnSpeedLimitClick(int.Parse(btn.gameObject.name)); });
            }

            m_SearchBtnH.onClick.AddListener(OnSearchClick);
            m_CloseBtnH.onClick.AddListener(OnCloseClick);
            m_SearchBtnV.onClick.AddListener(OnSearchClick);
            m_CloseBtnV.onClick.AddListener(OnCloseClick);
        }
        void Open(string gameId)
        {
            // Keeps the game id for OnSearchClick. The tab bars are then redrawn from the shared
            // static indices, so earlier choices reappear.
            _gameId = gameId;
            RefreshTableLimitButtons();
            RefreshSpeedLimitButtons();
            // Info is fetched again when none is cached or when the cached info is for a different
            // game. That reply is handled later by OnQuickSeatInfoUpdated, which is why
            // UpdateSpeedLimitOptions is only called directly in the else branch.
            if (LMMonoSingleton<LobbyManager>.GetInstance().GetQuickSeatInfo() == null || LMMonoSingleton<LobbyManager>.GetInstance().GetQuickSeatGameId().CompareTo(gameId) != 0)
            {
                LMMonoSingleton<LobbyManager>.GetInstance().SetQuickSeatGameId(gameId);
                LMMonoSingleton<LobbyManager>.GetInstance().QueryQuickSeatInfo(_gameId);
            }
            else
            {
                UpdateSpeedLimitOptions();
            }
        }
        void OnTableLimitClick(int idx)
        {
            Debug.LogError("onClick:" + idx);
            LMMonoSingleton<SoundManager>.GetInstance().PlayAudioSource(LobbySoundKey.xz);
            // A different table type can offer different player counts and speeds, so the speed
            // options are rebuilt right after the highlight changes.
            UIQuickSeatPage.sTableLimitIndex = idx;
            RefreshTableLimitButtons();
            UpdateSpeedLimitOptions();
        }
        void UpdateSpeedLimitOptions()
        {
            // Nothing is changed while no quick-seat info is cached.
            ClientProto.SC_CMD_QUICKSEAT_INFO_body body = LMMonoSingleton<LobbyManager>.GetInstance().GetQuickSeatInfo();
            if (body != null)
            {
                bool inMaxPlayer = false;
                // Starts as a sentinel. If it is still above 100 after the loop, no matching room
                // was found.
                int MinPlayerLimit = 10000;
                for (int i = 0; i < m_SpeedLimitTapBarH.Length; i++)
                {
                    m_SpeedLimitTapBarH[i].gameObject.SetActive(false);
                }
                for (int i = 0; i < m_SpeedLimitTapBarV.Length; i++)
                {
                    m_SpeedLimitTapBarV[i].gameObject.SetActive(false);
                }
                // First pass: for rooms of the selected type (roomType = table index + 2) with 2
                // to 9 players, it checks whether the current player index (maxPlayer - 2) is
                // offered. It also finds the smallest offered index. Example: table index 1
                // matches roomType 3; rooms with maxPlayer 4 and 2 give indices 2 and 0, so a
                // stored index of 1 becomes 0.
                for (int i = 0; i < body.openThings.Length; i++)
                {
                    if (UIQuickSeatPage.sTableLimitIndex + 2 == body.openThings[i].roomType
                    && body.openThings[i].maxPlayer < 10
                    && body.openThings[i].maxPlayer > 1)
                    {
                        if (body.openThings[i].maxPlayer - 2 == UIQuickSeatPage.sPlayerLimitIndex)
                        {
                            inMaxPlayer = true;
                        }
                        if (MinPlayerLimit > body.openThings[i].maxPlayer - 2)
                        {
                            MinPlayerLimit = body.openThings[i].maxPlayer - 2;
                        }
                    }
                }
                // This page has no player-count buttons, so an unavailable player index is
                // replaced by the smallest one offered, or by 0 when none is offered.
                if (inMaxPlayer == false)
                {
                    if (MinPlayerLimit > 100)
                    {
                        UIQuickSeatPage.sPlayerLimitIndex = 0;
                    }
                    else { UIQuickSeatPage.sPlayerLimitIndex = MinPlayerLimit; }
                }
                bool inSpeedMax = false;
                int MinSpeedLimit = 10000;
                // Second pass: for rooms that match both the table type and the chosen player
                // count, isFast maps to speed index 1 and slow maps to 0. The matching button is
                // shown in each layout, so each speed array needs at least two entries. Example:
                // if only a fast room matches, only button 1 is visible, and a stored speed index
                // of 0 becomes 1.
                for (int i = 0; i < body.openThings.Length; i++)
                {
                    if (UIQuickSeatPage.sTableLimitIndex + 2 == body.openThings[i].roomType
                        && UIQuickSeatPage.sPlayerLimitIndex + 2 == body.openThings[i].maxPlayer)
                    {
                        int speedIdx = body.openThings[i].isFast ? 1 : 0;
                        if (UIQuickSeatPage.sSpeedLimitIndex == speedIdx)
                        {
                            inSpeedMax = true;
                        }
                        if (MinSpeedLimit > speedIdx)
                        {
                            MinSpeedLimit = speedIdx;
                        }
                        if (m_SpeedLimitTapBarH[speedIdx].gameObject.activeSelf == false)
                        {
                            m_SpeedLimitTapBarH[speedIdx].gameObject.SetActive(true);
                        }
                        if (m_SpeedLimitTapBarV[speedIdx].gameObject.activeSelf == false)
                        {
                            m_SpeedLimitTapBarV[speedIdx].gameObject.SetActive(true);
                        }
                    }
                }
                // An unavailable speed falls back to the smallest offered speed, or to 0 when
                // nothing matched.
                if (inSpeedMax == false)
                {
                    if (MinSpeedLimit > 100)
                    {
                        UIQuickSeatPage.sSpeedLimitIndex = 0;
                    }
                    else { UIQuickSeatPage.sSpeedLimitIndex = MinSpeedLimit; }
                }
                RefreshSpeedLimitButtons();
            }
        }
        void OnCloseClick()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlayAudioSource(LobbySoundKey.yb);
            // Only hides the window through UIManager; _ptr stays set, so ShowPage can reactivate
            // this instance.
            UIManager.HideWindow(UIManager.UIGame42QuickSeatPage);
        }
        void OnSearchClick()
        {
            // Disabling both Button components blocks repeat searches until Update re-enables them
            // one real second later.
            m_SearchBtnH.enabled = false;
            m_SearchBtnV.enabled = false;
            _nextShowSearchButtonTime = Time.realtimeSinceStartup + 1.0f;
            LMMonoSingleton<SoundManager>.GetInstance().PlayAudioSource(LobbySoundKey.xz);
            // Table and player indices are sent with +2 added, as roomType and maxPlayer, while
            // the speed index is sent as is (0 or 1).
            LMMonoSingleton<LobbyManager>.GetInstance().SendQuickSeatSearch(_gameId, UIQuickSeatPage.sTableLimitIndex + 2, UIQuickSeatPage.sPlayerLimitIndex + 2, UIQuickSeatPage.sSpeedLimitIndex);
        }
        void OnDestroy()
        {
            // Checks that the notifier exists without creating one, then removes the listener
            // added in Awake.
            if (LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate() != null)
                LMMonoSingleton<GlobalEventNotify>.GetInstance().RemoveEventLis(19,
                    OnQuickSeatInfoUpdated);
        }
        /// <summary>
        /// Ignores the event id and payload and reads the latest info from LobbyManager instead.
        /// </summary>
        void OnQuickSeatInfoUpdated(int eventId, object data)
        {

            ClientProto.SC_CMD_QUICKSEAT_INFO_body body = LMMonoSingleton<LobbyManager>.GetInstance().GetQuickSeatInfo();
            if (body != null)
            {
                UpdateSpeedLimitOptions();
            }
        }
        void RefreshTableLimitButtons()
        {
            for (int i = 0; i < m_TableLimitTapBarH.Length; i++)
            {
                // Highlighting uses array position while clicks use the parsed GameObject name, so
                // each button's name must equal its position in its array.
                SetOptionState(m_TableLimitTapBarH[i], i == UIQuickSeatPage.sTableLimitIndex);
            }
            for (int i = 0; i < m_TableLimitTapBarV.Length; i++)
            {
                SetOptionState(m_TableLimitTapBarV[i], i == UIQuickSeatPage.sTableLimitIndex);
            }
        }
        void RefreshSpeedLimitButtons()
        {
            for (int i = 0; i < m_SpeedLimitTapBarH.Length; i++)
            {
                SetOptionState(m_SpeedLimitTapBarH[i], i == UIQuickSeatPage.sSpeedLimitIndex);
            }
            for (int i = 0; i < m_SpeedLimitTapBarV.Length; i++)
            {
                SetOptionState(m_SpeedLimitTapBarV[i], i == UIQuickSeatPage.sSpeedLimitIndex);
            }
        }
        void OnSpeedLimitClick(int idx)
        {
            Debug.LogError("onClick:" + idx);
            LMMonoSingleton<SoundManager>.GetInstance().PlayAudioSource(LobbySoundKey.xz);
            UIQuickSeatPage.sSpeedLimitIndex = idx;
            RefreshSpeedLimitButtons();
        }
        /// <summary>
        /// Does the same steps as ShowPage.
        /// </summary>
        internal static void ShowPage_1(string gameId)
        {
            if (_ptr != null)
            {
                _ptr.gameObject.SetActive(true);
                _ptr.Open(gameId);
            }
            else
            {
                var go = UIManager.ShowGameWindow(UIManager.UIGame42QuickSeatPage,
                    GameConst.GameName.Gaple.ToString());
                if (go != null)
                {
                    _ptr = go.GetComponent<UIGame42QuickSeatPage>();
                    if (_ptr != null)
                    {
                        _ptr.Open(gameId);
                    }
                }
            }
        }
    }
}
