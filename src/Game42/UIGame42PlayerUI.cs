/*
 * Drives one seat's panel by showing, hiding or animating roots, texts and images assigned in the
 * inspector, through public setters that a caller invokes as game state changes. Several effects
 * run as DOTween tweens or sequences whose handles are kept in fields. A new call kills the
 * previous run, and _KillTween, used by DeInit, InitBuy and RefreshLayout, forces them to finish
 * so their completion handlers reset text and positions. Start wires the head, no-seat and
 * robot-cancel buttons: the first two play a click sound and raise onHeadBtnClick or
 * onNoSeatBtnClick, while robot-cancel disables itself and forwards to UIGame42Root. Most setters
 * skip unassigned references, but the fly-chip array and the win tip's Image and first two
 * children must be present.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace Game42
{
    /// <summary>
    /// UI player.
    /// </summary>
    class UIGame42PlayerUI : MonoBehaviour
    {
        #region inspector
        /// <summary>
        /// m_SitdownRoot and m_NoSitdownRoot are toggled as a pair by SetSitdownRootShowOrHide, so
        /// only one of them is active after that call.
        /// </summary>
        [Header("Display Root")]

        [SerializeField] GameObject m_SitdownRoot;//I坐下

        [SerializeField] GameObject m_NoSitdownRoot;//非I坐下

        [SerializeField] GameObject m_DRoot;//D

        [SerializeField] GameObject m_PassRoot;//Pass

        [SerializeField] GameObject m_WinTipRoot;

        [SerializeField] GameObject m_WillLobbyRoot;

        [SerializeField] GameObject m_WillStandupRoot;

        /// <summary>
        /// Moved by SetChipsRootRtfOff depending on whether this panel is the own seat.
        /// </summary>
        [Header("My Seat Only Root")]
        [SerializeField]
        private RectTransform m_ChipsRootRtf;

        [Header("Display info")]
        [SerializeField] Text m_NicknameTxt;
        [SerializeField] Text m_ChipsTxt;
        /// <summary>
        /// Kept active at all times; it is hidden by emptying its text and fading its alpha rather
        /// than by deactivation.
        /// </summary>
        [SerializeField] Text m_ChipsWinTxt;
        [SerializeField] Text m_SeatNumTxt;
        [SerializeField] Image m_HeadImg;

        [Header("Seat Button")]
        [SerializeField] Button m_HeadBtn;
        [SerializeField] Button m_NoSeatBtn;

        [Header("Countdown")]
        [SerializeField] GameObject m_CountdownRootGo;//All countdown
        [SerializeField] Image m_CountdownImg;
        [SerializeField] UIGame42ImageText m_CountdownTxt;

        [Header("Robot")]
        [SerializeField] GameObject m_RobotRootForWatch;
        [SerializeField] GameObject m_RobotRootForPlayer;
        [SerializeField] Button m_RobortCancelBtn;

        [Header("Wait")]
        [SerializeField] GameObject m_WaitRoot;

        /// <summary>
        /// Indexed without null checks by Init, HideFlyChips, DeInit and InitBuy, and handed out
        /// as-is by GetFlyChips, so the array must be assigned.
        /// </summary>
        [Header("FlyChips")]
        [SerializeField] Image[] m_FlyChips;

        [Header("Effect")]
        [SerializeField] ParticleSystem m_HeadExplosion;

        [Header("Open Other Card")]
        [SerializeField] GameObject m_OpenOtherCardRoot;
        #endregion

        #region Data
        /// <summary>
        /// Handles of running tweens, kept so a new animation can kill the previous one and
        /// _KillTween can finish them; completion handlers set them back to null.
        /// </summary>
        Tweener _chipsTxtJumpTw;
        Tweener _passTw;
        Sequence _chipsWinTxtTwSeq;
        Sequence _winTipsTwSeq;

        /// <summary>
        /// Raised after the click sound by the head and no-seat buttons; a null delegate means no
        /// subscriber and is skipped.
        /// </summary>
        public Action onHeadBtnClick;
        public Action onNoSeatBtnClick;

        /// <summary>
        /// // WinTextWin (255/255, 193/255, 90/255, 255/255)
        /// </summary>
        Color _winTextWinCol = new Color(1, 0.75686276f, 0.3529412f, 1f);
        /// <summary>
        /// // WinTextLose (184/255, 184/255, 184/255, 255/255)
        /// </summary>
        Color _winTextLoseCol = new Color(184 / 255F, 184 / 255F, 184 / 255F, 1);
        #endregion

        /// <summary>
        /// Registers the button listeners once when Unity starts the component; the win-chips text
        /// is made active but emptied so it stays invisible until SetWinChips fills and animates
        /// it.
        /// </summary>
        void Start()
        {
            if (m_HeadBtn != null)
            {
                m_HeadBtn.onClick.AddListener(_HandleOnHeadBtnClick);
            }
            if (m_NoSeatBtn != null)
            {
                m_NoSeatBtn.onClick.AddListener(_HandleOnNoSeatBtnClick);
            }

            if (m_RobortCancelBtn != null)
            {
                m_RobortCancelBtn.onClick.AddListener(_HandleOnRobotCancelBtnClick);
            }

            if (m_ChipsWinTxt != null)
            {
                m_ChipsWinTxt.gameObject.SetActive(true);
                m_ChipsWinTxt.text = string.Empty;
            }
        }
        #region Public method


        /// <summary>
        /// Shows every fly chip and starts its UISpriteAnimation; each entry needs that component,
        /// since GetComponent's result is used directly. HideFlyChips, DeInit and InitBuy hide them
        /// again.
        /// </summary>
        public void Init()
        {
            for (int i = 0; i < m_FlyChips.Length; i++)
            {
                m_FlyChips[i].gameObject.SetActive(true);
                m_FlyChips[i].GetComponent<UISpriteAnimation>().Play();
            }
        }

        public void HideFlyChips()
        {
            for (int i = 0; i < m_FlyChips.Length; i++)
            {
                m_FlyChips[i].gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Returns the panel to idle: _KillTween completes the running effects so their end
        /// handlers clear the win text and reset the win tip, then the fly chips and head explosion
        /// are hidden. InitBuy runs the same steps.
        /// </summary>
        public void DeInit()
        {
            _KillTween();

            for (int i = 0; i < m_FlyChips.Length; i++)
            {
                m_FlyChips[i].gameObject.SetActive(false);
            }

            if (m_HeadExplosion != null)
            {
                m_HeadExplosion.Stop();
                m_HeadExplosion.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// The particle object is activated before Play because a system on an inactive object does
        /// not play; StopHeadExplosion reverses both steps in the opposite order.
        /// </summary>
        public void PlayHeadExplosion()
        {
            if (m_HeadExplosion != null)
            {
                m_HeadExplosion.gameObject.SetActive(true);
                m_HeadExplosion.Play();
            }
        }

        public void StopHeadExplosion()
        {
            if (m_HeadExplosion != null)
            {
                m_HeadExplosion.Stop();
                m_HeadExplosion.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// For the own seat (isMySeat true) the nickname is hidden and the chips block moves up to
        /// y = -69; for other seats the nickname shows and the block sits at y = -92, with x fixed
        /// at 6 in both cases.
        /// </summary>
        public void SetChipsRootRtfOff(bool isMySeat)
        {
            if (m_NicknameTxt != null)
            {
                m_NicknameTxt.gameObject.SetActive(!isMySeat);
            }

            if (m_ChipsRootRtf != null)
            {
                m_ChipsRootRtf.anchoredPosition = new Vector2(6, isMySeat ? -69 : -92);
            }
        }

        public void SetNickName(string nickName)
        {
            if (m_NicknameTxt != null)
            {
                m_NicknameTxt.SetText(nickName, 24);
            }
        }

        public void WillStandup(bool isShow)
        {
            if (m_WillStandupRoot != null)
            {
                m_WillStandupRoot.SetActive(isShow);
            }
        }

        /// <summary>
        /// Shows the countdown ring and number for curTime seconds left out of totalTime; a zero or
        /// negative value of either hides the whole countdown instead.
        /// </summary>
        public void SetWaitTime(float curTime, float totalTime)
        {
            if (curTime <= 0 || totalTime <= 0)
            {
                if (m_CountdownRootGo != null) m_CountdownRootGo.SetActive(false);
                return;
            }

            // Clamping keeps the fill at most 1: curTime 12 with totalTime 10 becomes 10, giving
            // fill 1 and a shown 11.
            curTime = curTime > totalTime ? totalTime : curTime;

            if (m_CountdownRootGo != null) m_CountdownRootGo.SetActive(true);
            var fillAmount = curTime / totalTime;
            if (m_CountdownImg != null) m_CountdownImg.fillAmount = fillAmount;
            // Truncating and adding one rounds the shown seconds up, e.g. 4.3 of 10 gives fill
            // 0.43 and shows 5, and 0.2 still shows 1 rather than 0.
            var t = (int)curTime + 1;
            if (m_CountdownTxt != null) m_CountdownTxt.SetNums(t);
        }

        public void SetNicknameFromBuy(string nickName)
        {
            if (m_NicknameTxt != null)
            {
                m_NicknameTxt.SetText(nickName, 24);
            }

        }

        public Image[] GetFlyChips()
        {
            return m_FlyChips;
        }

        public void SetHeadImgStatus(Color col)
        {
            if (m_HeadImg != null)
            {
                m_HeadImg.color = col;
            }
        }

        /// <summary>
        /// seatNum is zero-based here: seat 0 is shown as 1. UpdateSeatNumBuy applies the same
        /// offset.
        /// </summary>
        public void UpdateSeatNum(int seatNum)
        {
            if (m_SeatNumTxt != null)
            {
                m_SeatNumTxt.SetNumberText(seatNum + 1, false, 30);
            }
        }

        public void SetHeadImg(Sprite sprite, Color col)
        {
            if (m_HeadImg != null && m_HeadImg)
            {
                m_HeadImg.sprite = sprite;
                m_HeadImg.color = col;
            }
        }

        /// <summary>
        /// Every call resets the scale to 1 first, so a pulse stopped by _KillTween, which kills
        /// this tween without completing it, does not leave the marker enlarged. When shown, any
        /// previous pulse is killed and the marker scales to 1.2 and back, 0.2 s each way, 0.4 s in
        /// all.
        /// </summary>
        public void ShowPassTips(bool isShow)
        {
            if (m_PassRoot != null)
            {
                m_PassRoot.transform.localScale = Vector3.one;
                m_PassRoot.SetActive(isShow);

                if (isShow)
                {
                    if (_passTw != null) _passTw.Kill();
                    _passTw = m_PassRoot.transform.DOScale(1.2f, 0.2f).SetLoops(2, LoopType.Yoyo).OnComplete(_PassTwDone);
                }
            }
        }

        public void ShowDRoot(bool isShow)
        {
            if (m_DRoot != null)
            {
                m_DRoot.SetActive(isShow);
            }
        }

        /// <summary>
        /// With isMySeatOnly true both robot roots follow isShow and the cancel button is enabled;
        /// otherwise only the watch root follows isShow, the player root is hidden and the cancel
        /// button is disabled, so cancelling is only possible in the isMySeatOnly case.
        /// </summary>
        public void ShowRobot(bool isShow, bool isMySeatOnly)
        {
            if (isMySeatOnly)
            {
                if (m_RobotRootForWatch != null)
                {
                    m_RobotRootForWatch.SetActive(isShow);
                }
                if (m_RobotRootForPlayer != null)
                {
                    m_RobotRootForPlayer.SetActive(isShow);
                }
                if (m_RobortCancelBtn != null)
                {
                    m_RobortCancelBtn.enabled = true;
                }
            }
            else
            {
                if (m_RobotRootForWatch != null)
                {
                    m_RobotRootForWatch.SetActive(isShow);
                }
                if (m_RobotRootForPlayer != null)
                {
                    m_RobotRootForPlayer.SetActive(false);
                }
                if (m_RobortCancelBtn != null)
                {
                    m_RobortCancelBtn.enabled = false;
                }
            }
        }

        public void ShowWaitRoot(bool isShow)
        {
            if (m_WaitRoot != null)
            {
                m_WaitRoot.SetActive(isShow);
            }
        }

        /// <summary>
        /// Sets the robot roots and the cancel button by the same rules as ShowRobot.
        /// </summary>
        public void RobotCancel(bool isShow, bool isMySeatOnly)
        {
            if (isMySeatOnly)
            {
                if (m_RobotRootForWatch != null)
                {
                    m_RobotRootForWatch.SetActive(isShow);
                }
                if (m_RobotRootForPlayer != null)
                {
                    m_RobotRootForPlayer.SetActive(isShow);
                }
                if (m_RobortCancelBtn != null)
                {
                    m_RobortCancelBtn.enabled = true;
                }
            }
            else
            {
                if (m_RobotRootForWatch != null)
                {
                    m_RobotRootForWatch.SetActive(isShow);
                }
                if (m_RobotRootForPlayer != null)
                {
                    m_RobotRootForPlayer.SetActive(false);
                }
                if (m_RobortCancelBtn != null)
                {
                    m_RobortCancelBtn.enabled = false;
                }
            }
        }

        public void UpdateSeatNumBuy(int seatNum)
        {
            if (m_SeatNumTxt != null)
            {
                m_SeatNumTxt.SetNumberText(seatNum + 1, false, 30);
            }
        }

        public void InitBuy()
        {
            _KillTween();

            for (int i = 0; i < m_FlyChips.Length; i++)
            {
                m_FlyChips[i].gameObject.SetActive(false);
            }

            if (m_HeadExplosion != null)
            {
                m_HeadExplosion.Stop();
                m_HeadExplosion.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Keeps the two roots opposite: after the call exactly one of m_SitdownRoot and
        /// m_NoSitdownRoot is active, when both are assigned.
        /// </summary>
        public void SetSitdownRootShowOrHide(bool isSitdown)
        {
            if (m_SitdownRoot != null)
            {
                m_SitdownRoot.gameObject.SetActive(isSitdown);
            }

            if (m_NoSitdownRoot != null)
            {
                m_NoSitdownRoot.gameObject.SetActive(!isSitdown);
            }
        }

        public void UpdateHeadImg(Color col)
        {
            if (m_HeadImg != null)
            {
                m_HeadImg.color = col;
            }
        }

        /// <summary>
        /// Hiding only deactivates the root. Showing restarts the win-tip animation from a fixed
        /// start and requires an Image on m_WinTipRoot plus a first child (text) and second child
        /// (picture) that are RectTransforms.
        /// </summary>
        public void ShowWin(bool isShow)
        {
            if (m_WinTipRoot != null)
            {
                m_WinTipRoot.SetActive(isShow);

                if (isShow)
                {
                    if (_winTipsTwSeq != null) _winTipsTwSeq.Kill();

                    var img = m_WinTipRoot.GetComponent<Image>();
                    // beforeCol is the image's own color at full alpha and serves as the fade-in
                    // target; the image itself starts fully transparent, 66 units below its rest
                    // position.
                    var beforeCol = img.color; beforeCol.a = 1;
                    var col = img.color; col.a = 0;
                    img.color = col;
                    img.rectTransform.anchoredPosition = new Vector2(0, -66);

                    var winText = (m_WinTipRoot.transform.GetChild(0)).transform as RectTransform;
                    var winPic = (m_WinTipRoot.transform.GetChild(1)).transform as RectTransform;

                    winText.gameObject.SetActive(true);
                    winPic.gameObject.SetActive(true);
                    // The text starts on the left and the picture on the right; the sequence
                    // slides them across so they swap sides.
                    winText.anchoredPosition = new Vector2(-170, 30);
                    winPic.anchoredPosition = new Vector2(170, -33);

                    // Timeline: fade in over 0–0.3 s, rise to y = 0 over 0–1.5 s, text and picture
                    // slide over 0.4–1.6 s, then a 0.5 s hold, so DoDoWinTipsTwEnd runs at 2.1 s.
                    _winTipsTwSeq = DOTween.Sequence()
                        .Append(img.DOColor(beforeCol, 0.3f))
                        .Insert(0, img.rectTransform.DOAnchorPosY(0, 1.5f))
                        .Insert(0.4f, winText.DOAnchorPosX(170, 1.2f))
                        .Insert(0.4f, winPic.DOAnchorPosX(-170, 1.2f))
                        .AppendInterval(0.5f)
                        .OnComplete(DoDoWinTipsTwEnd);
                }
            }
        }

        /// <summary>
        /// Floats the round's chip result above the seat: zero and positive amounts get a '+'
        /// prefix and the win color, negative amounts the lose color. The previous run is killed
        /// without its end handler, and the text, position and color are all set again below.
        /// </summary>
        public void SetWinChips(long chips)
        {
            if (_chipsWinTxtTwSeq != null) _chipsWinTxtTwSeq.Kill();

            if (m_ChipsWinTxt != null)
            {
                var txt = (chips >= 0 ? "+" : string.Empty) + (TextUtility.FormatNumber(chips));
                var col = chips >= 0 ? _winTextWinCol : _winTextLoseCol;
                var beforeCol = col; beforeCol.a = 1;
                var afterCol = col; afterCol.a = 0;

                m_ChipsWinTxt.SetText(txt, 32);
                m_ChipsWinTxt.rectTransform.anchoredPosition = new Vector2(0, -44);
                m_ChipsWinTxt.color = afterCol;

                // Fade in 0.25 s, rise from y = -44 to 44 over 1.5 s, hold 0.5 s, fade out 0.25 s;
                // after 2.5 s DoChipsWinTxtTwEnd empties the text.
                _chipsWinTxtTwSeq = DOTween.Sequence()
                    .Append(m_ChipsWinTxt.DOColor(beforeCol, 0.25f))
                    .Append(m_ChipsWinTxt.rectTransform.DOAnchorPosY(44, 1.5f))
                    .AppendInterval(0.5f)
                    .Append(m_ChipsWinTxt.DOColor(afterCol, 0.25f))
                    .OnComplete(DoChipsWinTxtTwEnd);
            }
        }

        /// <summary>
        /// Without animation the chips text is written at once after any count tween is stopped.
        /// With animation the count runs from the number currently shown to chips, and on
        /// completion the exact final value is written.
        /// </summary>
        public void SetChipsTxt(long chips, bool isUseAnim)
        {
            var chipsBefore = chips;
            var parent = this;
            if (m_ChipsTxt != null && !isUseAnim)
            {
                if (_chipsTxtJumpTw != null) _chipsTxtJumpTw.Kill();
                m_ChipsTxt.SetNumberText(chips, true, 22);
            }
            else if (m_ChipsTxt != null)
            {
                if (_chipsTxtJumpTw != null) _chipsTxtJumpTw.Kill();
                long realChipt = 0;
                // The shown text is parsed back, after removing thousands commas, to find the
                // tween's start value; if parsing fails TryParse leaves realChipt at 0, so the
                // count starts from zero.
                long.TryParse(m_ChipsTxt.text.Replace(",", string.Empty), out realChipt);
                // Clearing the field in the completion handler lets later calls and _KillTween see
                // that no count is running; because _KillTween completes this tween, the handler
                // still writes the final value.
                _chipsTxtJumpTw = m_ChipsTxt.TweenNumber(realChipt, chipsBefore, true).OnComplete(delegate () {
                    parent._chipsTxtJumpTw = null;
                    m_ChipsTxt.SetNumberText(chipsBefore, true, 22);
                });
            }
        }

        public void SetWillLobby(bool isShow)
        {
            if (m_WillLobbyRoot != null)
            {
                m_WillLobbyRoot.SetActive(isShow);
            }
        }

        public void SetChipsTxtBuy(long chips)
        {
            if (m_ChipsTxt != null)
            {
                m_ChipsTxt.SetNumberText(chips, true, 22);
            }
        }

        /// <summary>
        /// Animates the count from the shown number to chips by the same parse-and-tween steps as
        /// the animated branch of SetChipsTxt.
        /// </summary>
        public void SetChipsTxtJump(long chips, bool isUseAnim)
        {
            var chipsBefore = chips;
            var parent = this;
            if (m_ChipsTxt != null)
            {
                if (_chipsTxtJumpTw != null) _chipsTxtJumpTw.Kill();
                long realChipt = 0;
                long.TryParse(m_ChipsTxt.text.Replace(",", string.Empty), out realChipt);
                _chipsTxtJumpTw = m_ChipsTxt.TweenNumber(realChipt, chipsBefore, true).OnComplete(delegate () {
                    parent._chipsTxtJumpTw = null;
                    m_ChipsTxt.SetNumberText(chipsBefore, true, 22);
                });
            }
        }

        /// <summary>
        /// On an orientation change the running effects end at once, so the panel shows its final
        /// state in the new layout.
        /// </summary>
        public void RefreshLayout()
        {
            _KillTween();
        }

        /// <summary>
        /// The mark that this player's tiles may be opened.
        /// </summary>
        public void ShowOpenOtherCard(bool isShow)
        {
            if (m_OpenOtherCardRoot != null)
            {
                m_OpenOtherCardRoot.SetActive(isShow);
            }
        }

        /// <summary>
        /// Enables or disables the component on both seat buttons; the robot-cancel button is
        /// handled separately by ShowRobot and RobotCancel.
        /// </summary>
        public void EnableButton(bool enable)
        {
            if (m_HeadBtn != null)
            {
                m_HeadBtn.enabled = enable;
            }
            if (m_NoSeatBtn != null)
            {
                m_NoSeatBtn.enabled = enable;
            }
        }

        public Transform GetPlayerTansRtf()
        {
            return this.transform;
        }
        #endregion

        #region Private method
        /// <summary>
        /// The click sound is played before the owner's callback.
        /// </summary>
        void _HandleOnHeadBtnClick()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlayAudioSource(LMMonoSingleton<Game42LocManager>.GetInstance().GetSoundName(Game42SoundKey.CLICK));
            if (onHeadBtnClick != null) onHeadBtnClick();
        }

        void _HandleOnNoSeatBtnClick()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlayAudioSource(LMMonoSingleton<Game42LocManager>.GetInstance().GetSoundName(Game42SoundKey.CLICK));
            if (onNoSeatBtnClick != null) onNoSeatBtnClick();
        }

        /// <summary>
        /// The button disables itself first, so repeated taps do nothing until ShowRobot or
        /// RobotCancel with isMySeatOnly enables it again.
        /// </summary>
        void _HandleOnRobotCancelBtnClick()
        {
            if (m_RobortCancelBtn != null)
            {
                m_RobortCancelBtn.enabled = false;
            }

            UIGame42Root.Instance.UnLoadAnOrder();
        }

        /// <summary>
        /// Clears the handle only when the pulse finishes normally; the plain Kill in _KillTween
        /// does not trigger this.
        /// </summary>
        void _PassTwDone()
        {
            _passTw = null;
        }

        /// <summary>
        /// Runs when the win-chips sequence finishes or is completed by _KillTween, leaving the
        /// text empty so the always-active label shows nothing.
        /// </summary>
        void DoChipsWinTxtTwEnd()
        {
            m_ChipsWinTxt.text = string.Empty;
            _chipsWinTxtTwSeq = null;
        }

        /// <summary>
        /// Leaves the win tip at rest: root at y = 0, fully opaque and with its children hidden;
        /// the root itself stays active until ShowWin(false).
        /// </summary>
        void DoDoWinTipsTwEnd()
        {
            var img = m_WinTipRoot.GetComponent<Image>();
            var winText = (m_WinTipRoot.transform.GetChild(0)).transform as RectTransform;
            var winPic = (m_WinTipRoot.transform.GetChild(1)).transform as RectTransform;

            img.rectTransform.anchoredPosition = Vector2.zero;
            img.color = new Color(img.color.r, img.color.g, img.color.b, 1);

            winText.gameObject.SetActive(false);
            winPic.gameObject.SetActive(false);

            _winTipsTwSeq = null;

        }

        /// <summary>
        /// Kill(true) completes the chips count, win-chips and win-tip tweens, so their completion
        /// handlers run and reset text and layout; the pass pulse is only stopped.
        /// </summary>
        void _KillTween()
        {
            if (_chipsTxtJumpTw != null) _chipsTxtJumpTw.Kill(true);
            if (_chipsWinTxtTwSeq != null) _chipsWinTxtTwSeq.Kill(true);
            if (_winTipsTwSeq != null) _winTipsTwSeq.Kill(true);
            if (_passTw != null) _passTw.Kill();
        }
        #endregion
    }
}
