/*
 * Shows a player's profile panel in two layouts, landscape and portrait, filled with the same data
 * and animated together. Open and Show reuse the live page held in _ptr, or create the window
 * through UIManager, and then call RefreshInfo. RefreshInfo fills the avatar, name and chip counts
 * and plays the slide-in. The close buttons, the masks, Close and Hide all run PlayCloseAnim. That
 * method's landscape mask fade ends by clearing _ptr, if it still points here, and releasing the
 * object through UIManager.ClosePage.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Game42
{
    public class UIGame42ProfilePage : MonoBehaviour
    {
        /// <summary>
        /// Holds the page now shown. While it is non-null, Open and Show only refresh it and create
        /// no new window. Close and Hide clear it at once; a button close leaves it set until the
        /// landscape fade completes.
        /// </summary>
        public static UIGame42ProfilePage _ptr;
        /// <summary>
        /// RefreshInfo tolerates unassigned images, texts and chip rows, but it uses both layouts'
        /// root transforms and close-mask buttons without checks, so those must be assigned.
        /// </summary>
        [Header("Horizontal")]
        [SerializeField]
        private Image m_HeadImgH;
        [SerializeField]
        private Text m_PlayerNameTxtH;
        [SerializeField]
        private Text m_CurChipsTxtH;
        [SerializeField]
        private Text m_TotalChipsTxtH;
        [SerializeField]
        private Button m_CloseBtnH;
        [SerializeField]
        private Button m_CloseMaskBtnH;
        [SerializeField]
        private RectTransform m_RootH;
        [SerializeField]
        private RectTransform m_CurChipsRootH;
        [SerializeField]
        private RectTransform m_TotalChipsRootH;

        /// <summary>
        /// These mirror the landscape fields, and RefreshInfo writes the same values to both sets,
        /// so the two layouts always match.
        /// </summary>
        [Header("Vertical")]
        [SerializeField]
        private Image m_HeadImgV;
        [SerializeField]
        private Text m_PlayerNameTxtV;
        [SerializeField]
        private Text m_CurChipsTxtV;
        [SerializeField]
        private Text m_TotalChipsTxtV;
        [SerializeField]
        private Button m_CloseBtnV;
        [SerializeField]
        private Button m_CloseMaskBtnV;
        [SerializeField]
        private RectTransform m_RootV;
        [SerializeField]
        private RectTransform m_CurChipsRootV;
        [SerializeField]
        private RectTransform m_TotalChipsRootV;

        /// <summary>
        /// Fills both layouts and then restarts the intro. When showTotal is true, both total rows
        /// are shown and the portrait current-chips row moves to (-120, -315). When it is false,
        /// the total rows hide and that row sits at (0, -315). The landscape current-chips row is
        /// never moved.
        /// </summary>
        private void RefreshInfo(int headId, string playerName, long curChips, long totalChips, bool showTotal)
        {
            Sprite avatar = UIManager.GetHeadIcon(headId);
            if (m_HeadImgH != null)
                m_HeadImgH.sprite = avatar;

            if (m_HeadImgV != null)
                m_HeadImgV.sprite = avatar;

            if (m_PlayerNameTxtH != null)
                UIHelper.SetText(m_PlayerNameTxtH, playerName, 32);

            if (m_PlayerNameTxtV != null)
                UIHelper.SetText(m_PlayerNameTxtV, playerName, 32);

            if (m_CurChipsTxtH != null)
                UIHelper.SetNumberText(m_CurChipsTxtH, curChips, true, 18);

            if (m_CurChipsTxtV != null)
                UIHelper.SetNumberText(m_CurChipsTxtV, curChips, true, 18);

            if (m_TotalChipsTxtH != null)
                UIHelper.SetNumberText(m_TotalChipsTxtH, totalChips, true, 18);

            if (m_TotalChipsTxtV != null)
                UIHelper.SetNumberText(m_TotalChipsTxtV, totalChips, true, 18);

            if (m_TotalChipsRootH != null)
                m_TotalChipsRootH.gameObject.SetActive(showTotal);

            if (m_TotalChipsRootV != null)
                m_TotalChipsRootV.gameObject.SetActive(showTotal);

            if (m_CurChipsRootV != null)
                m_CurChipsRootV.anchoredPosition = showTotal ? new Vector2(-120, -315) : new Vector2(0, -315);

            // A close still sliding out is stopped, so its end does not release the page shown
            // again.
            DOTween.Kill(m_RootH);
            DOTween.Kill(m_RootV);
            DOTween.Kill(m_CloseMaskBtnH.image);
            DOTween.Kill(m_CloseMaskBtnV.image);

            // Both colors copy the landscape mask's current RGB and change only the alpha, so both
            // masks fade from transparent to opaque over 0.2s in the landscape mask's color.
            Color from = m_CloseMaskBtnH.image.color;
            from.a = 0;
            Color to = m_CloseMaskBtnH.image.color;
            to.a = 1;
            m_CloseMaskBtnH.image.color = from;
            m_CloseMaskBtnV.image.color = from;

            m_CloseMaskBtnH.image.DOColor(to, 0.2f);
            m_CloseMaskBtnV.image.DOColor(to, 0.2f);

            // Reset posisi root transform
            m_RootH.anchoredPosition = new Vector2(555, 0);
            m_RootV.anchoredPosition = new Vector2(0, -888);

            // The 0.2s delay lets the mask fade finish first. Each root then moves for 0.4s with
            // an OutBack overshoot, landscape to x 25 and portrait to y 0, so the entry ends 0.6s
            // after the call.
            m_RootH.DOAnchorPosX(25, 0.4f)
                .SetDelay(0.2f)
                .SetEase(Ease.OutBack)
                .OnComplete(delegate {
                   });
            m_RootV.DOAnchorPosY(0, 0.4f)
                .SetDelay(0.2f)
                .SetEase(Ease.OutBack)
                .OnComplete(delegate {
                });
        }
        /// <summary>
        /// If window creation returns null, or the object has no UIGame42ProfilePage, _ptr stays
        /// null and nothing is filled, so the next call tries to create the window again.
        /// </summary>
        public static void Open(int headId, string playerName, long curChips, long totalChips, bool showTotal)
        {
            if (_ptr != null)
            {
                _ptr.RefreshInfo(headId, playerName, curChips, totalChips, showTotal);
                return;
            }
            GameObject obj2 = UIManager.ShowGameWindow(UIManager.UIGame42ProfilePage, GameConst.GameName.Gaple.ToString());
            if (obj2 != null)
            {
                _ptr = obj2.GetComponent<UIGame42ProfilePage>();
                if (_ptr != null)
                {
                    _ptr.RefreshInfo(headId, playerName, curChips, totalChips, showTotal);
                }
            }
        }
        /// <summary>
        /// Timing example: the roots wait 0.1s and move for 0.4s, finishing at 0.5s. The masks wait
        /// 0.3s and fade for 0.2s, also finishing at 0.5s. The page is therefore released only once
        /// both slide-outs have ended.
        /// </summary>
        private void PlayCloseAnim()
        {

            SoundManager.GetInstance().PlayAudioSource(Game42LocManager.GetInstance().GetSoundName(Game42SoundKey.UICLOSE));


            m_RootH.DOAnchorPosX(555, 0.4f)
                .SetDelay(0.1f)
                .SetEase(Ease.InBack)
                .OnComplete(delegate { });
            m_RootV.DOAnchorPosY(-888, 0.4f)
                .SetDelay(0.1f)
                .SetEase(Ease.InBack)
                .OnComplete(delegate { });

            Color to = m_CloseMaskBtnH.image.color;
            to.a = 0;
            // Only the landscape mask's fade clears _ptr and releases this page; the portrait fade
            // has no completion step, so the teardown must stay on this tween. A page opened again
            // meanwhile is another object and stays.
            m_CloseMaskBtnH.image.DOColor(to, 0.2f).SetDelay(0.3f)
                .OnComplete(delegate {
                    if (_ptr == this)
                    {
                        _ptr = null;
                    }
                    UIManager.ClosePage(gameObject);
                });
            m_CloseMaskBtnV.image.DOColor(to, 0.2f).SetDelay(0.3f);
        }
        /// <summary>
        /// Listeners are added on each enable and removed in OnDisable, so a page that is disabled
        /// and enabled again keeps one listener per button instead of stacking calls.
        /// </summary>
        private void OnEnable()
        {
            if (m_CloseBtnH != null)
            {
                m_CloseBtnH.onClick.AddListener(OnClickClose);
            }

            if (m_CloseBtnV != null)
            {
                m_CloseBtnV.onClick.AddListener(OnClickClose);
            }

            if (m_CloseMaskBtnH != null)
            {
                m_CloseMaskBtnH.onClick.AddListener(OnClickClose);
            }

            if (m_CloseMaskBtnV != null)
            {
                m_CloseMaskBtnV.onClick.AddListener(OnClickClose);
            }
        }

        /// <summary>
        /// _ptr is cleared at once, so a later Open creates a new window while this one still
        /// slides out. When the fade completes, _ptr no longer points to the old page, and only the
        /// old page is released.
        /// </summary>
        public static void Close()
        {
            if (_ptr != null)
            {
                _ptr.PlayCloseAnim();
                _ptr = null;
            }
        }

        private void OnDisable()
        {
            if (m_CloseBtnH != null)
            {
                m_CloseBtnH.onClick.RemoveListener(OnClickClose);
            }

            if (m_CloseBtnV != null)
            {
                m_CloseBtnV.onClick.RemoveListener(OnClickClose);
            }

            if (m_CloseMaskBtnH != null)
            {
                m_CloseMaskBtnH.onClick.RemoveListener(OnClickClose);
            }

            if (m_CloseMaskBtnV != null)
            {
                m_CloseMaskBtnV.onClick.RemoveListener(OnClickClose);
            }
        }

        /// <summary>
        /// Follows the same path as Open: refresh the live page, or create the window, store it in
        /// _ptr and fill it.
        /// </summary>
        public static void Show(int headId, string playerName, long curChips, long totalChips, bool showTotal)
        {
            if (_ptr != null)
            {
                _ptr.RefreshInfo(headId, playerName, curChips, totalChips, showTotal);
                return;
            }
            GameObject playerHandObject = UIManager.ShowGameWindow(UIManager.UIGame42ProfilePage, GameConst.GameName.Gaple.ToString());
            if (playerHandObject != null)
            {
                _ptr = playerHandObject.GetComponent<UIGame42ProfilePage>();
                if (_ptr != null)
                {
                    _ptr.RefreshInfo(headId, playerName, curChips, totalChips, showTotal);
                }
            }
        }
        /// <summary>
        /// Works like Close: starts the slide-out and clears _ptr immediately.
        /// </summary>
        public static void Hide()
        {
            if (_ptr != null)
            {
                _ptr.PlayCloseAnim();
                _ptr = null;
            }
        }

        /// <summary>
        /// Plays the lobby click sound, and PlayCloseAnim then plays the game's close sound as
        /// well. _ptr stays set here, so an Open during the 0.5s close refreshes this same page and
        /// its kills stop the pending release.
        /// </summary>
        private void OnClickClose()
        {

            SoundManager.GetInstance().PlayAudioSource(LobbySoundKey.yb);

            PlayCloseAnim();
        }
    }
}
