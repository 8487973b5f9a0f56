/*
 * Shows the local player's domino hand and lets the player drag tiles to reorder them or play one
 * onto the table; it also shows face-down counts, table tiles and opened faces for other seats.
 * Init or SetOtherForward lays out the tile slots and hooks each tile's drag component to
 * _replaceCardToHand, _OnDragging and _Drop_1. Begin-drag rebuilds _cardsDragDisLst from the
 * active tiles and, when grabWhoSth has set _isMyDragTurn, asks UIGame42Root for the table drop
 * points that match the ends stored by m_LighCanDragCard. While dragging, the height above this
 * object decides between reordering the hand and picking a table side. The drop coroutine flies
 * the tile or settles it, tweens the hand through _cardMoveSeq and reports the final order through
 * onDragEndCardSync.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using GAPLEProto;
using UnityEngine;
using UnityEngine.UI;

namespace Game42
{
    /// <summary>
    /// 玩家手牌的显示与拖动
    /// </summary>
    internal class UIGame42PlayerCard : MonoBehaviour
    {
        /// <summary>
        /// Mode of this seat's hand, set by OtherForwardCardDisplay; only Play lets the light and
        /// mask methods act, and Play and Watch each show their own root object.
        /// </summary>
        internal enum t_EnCard
        {
            /// <summary> 要等待 不能点击 </summary>
            Wait,

            /// <summary> 自己要打的卡 </summary>
            Play,

            /// <summary> 观看的卡牌 </summary>
            Watch,
        }

        /// <summary>
        /// Where the dragged tile currently counts as being: it becomes Table once the pointer
        /// rises more than _cardHeight above this object, and goes back to Hand below that.
        /// </summary>
        internal enum t_EnDrag
        {
            /// <summary> 手牌 </summary>
            Hand,

            /// <summary> 桌面 </summary>
            Table,
        }

        /// <summary>
        /// Root of the face-down count display; OtherForwardCardDisplay shows it only in Watch
        /// mode.
        /// </summary>
        [SerializeField] private GameObject m_CardCntRootGo;

        /// <summary>
        /// Root of the draggable hand; shown only in Play mode.
        /// </summary>
        [SerializeField] private GameObject m_CardDragRootGo;

        /// <summary>
        /// Count label whose parent is toggled by the count methods; that parent's transform is
        /// also where the fly card starts in SetMetaDumpHandOne and GetContinueCard.
        /// </summary>
        [SerializeField] private Text m_HandCardCntTxt;

        /// <summary>
        /// Hidden by every call to the count methods and never shown in this class.
        /// </summary>
        [SerializeField] private GameObject m_HandCardLastOneGo;

        /// <summary> 飞动的一张牌 </summary>
        [SerializeField] private UIGame42Card m_FlyCard;

        /// <summary> 可以拖动的卡牌 </summary>
        [SerializeField] private UIGame42Card[] m_CardDragAry;

        /// <summary> 显示用的卡牌 </summary>
        [SerializeField] private UIGame42Card[] m_CardDisplayAry;

        /// <summary>
        /// Opened-face images, indexed like m_CardDragAry: showing image i hides drag tile i.
        /// </summary>
        [SerializeField] private Image[] m_CardOpenAry;

        /// <summary> 换牌提示 </summary>
        [SerializeField] private GameObject m_ChgHintRoot;

        /// <summary>
        /// Label for the exchange count, written only while the hint is shown.
        /// </summary>
        [SerializeField] private Text m_ChgHintTxt;

        /// <summary> 手牌数的点 </summary>
        [SerializeField] private GameObject[] m_CardCountDots;

        /// <summary>
        /// Turned off by StopCardDotLight.
        /// </summary>
        [SerializeField] private GameObject m_CardDotLight;
        /// <summary>
        /// Index into m_CardDragAry of the tile being dragged; -1 means no drag, which
        /// DisableAllDrag and Revert check before ending one.
        /// </summary>
        private int _curCardDragIndex = -1;
        /// <summary>
        /// Height above this object past which a drag switches to Table; Init and the layout
        /// methods replace the 140 with twice the tile's scaled height.
        /// </summary>
        private float _cardHeight = 140f;
        /// <summary>
        /// Lower height past which a drag highlights a table side and a drop counts as a play
        /// attempt.
        /// </summary>
        private float _cardPutTableHeight = 50f;
        /// <summary>
        /// Horizontal spacing between slots: slot i sits at anchored x = 40 + 70 * i, so slot 3 is
        /// at x = 250.
        /// </summary>
        private int _cardWidth = 70;
        /// <summary>
        /// World centre of each slot, used by _GetCardSeqLayoutIndex to turn a pointer x into a
        /// slot index.
        /// </summary>
        private List<Vector3> _cardWorldPst = new List<Vector3>();
        private t_EnCard _enType = t_EnCard.Wait;
        /// <summary>
        /// Set together with the table ends in m_LighCanDragCard; when true every tile lights and a
        /// play goes to the middle.
        /// </summary>
        private bool _isFirstTurn = false;
        /// <summary>
        /// Receives the tile values in their final on-screen order after every drop.
        /// </summary>
        internal Action<int[]> onDragEndCardSync;
        /// <summary>
        /// Table end values stored by m_LighCanDragCard and matched against the tile halves when a
        /// drag begins.
        /// </summary>
        private int _tableLeftPutPoint;
        private int _tableRightPutPoint;
        /// <summary>
        /// Drop point for a first tile, taken from the root's reply at drag begin.
        /// </summary>
        private Vector3 _midPutPst;
        /// <summary>
        /// World drop points of the two table ends; whichever is nearer to the pointer becomes
        /// _curChoiceType.
        /// </summary>
        private Vector3 _leftPutPst;
        private Vector3 _rightPutPst;
        /// <summary>
        /// Set by grabWhoSth; cleared when a tile is dropped on the table and by DisableAllDrag and
        /// Revert, so at most one tile is played per grant.
        /// </summary>
        private bool _isMyDragTurn;
        /// <summary>
        /// Seat direction; For180 takes element 0 of each point pair returned by the root, any
        /// other value takes element 1.
        /// </summary>
        private UIWhirlScp.t_EnForward _curForwardType;
        private int[] _cards;
        private t_EnDrag _curDragType;
        /// <summary>
        /// Current layout tween; each re-layout kills the previous one so only one runs at a time.
        /// </summary>
        private Sequence _cardMoveSeq;
        /// <summary>
        /// Running drop coroutine, kept so m_ResetHandState and OnTurnEnd can stop it.
        /// </summary>
        private Coroutine _dragEndCor;
        /// <summary>
        /// Anchored slot position for each index of m_CardDragAry, filled by the layout methods; it
        /// must be filled before any reset or re-layout reads it.
        /// </summary>
        private List<Vector2> _cardPstLst = new List<Vector2>();
        /// <summary>
        /// Active tiles in on-screen order during a drag or re-layout; element i is tweened to slot
        /// i.
        /// </summary>
        private List<UIGame42Card> _cardsDragDisLst = new List<UIGame42Card>();
        /// <summary>
        /// Table side chosen during the drag and passed to the root on drop; starts as Mid.
        /// </summary>
        private UIGame42CardTable.t_EnTableCardForwardType _curChoiceType = UIGame42CardTable.t_EnTableCardForwardType.Mid;
        public UIGame42PlayerCard()
        {
        }

        /// <summary>
        /// 获取卡牌的连接类型
        /// </summary>
        /// <param name="card"></param>
        /// <returns></returns>
        private ConnectCardType _GetCardConnectType(UIGame42Card card)
        {
            // A double connects either way; otherwise the lower half decides: (2,6) gives Left and
            // (6,2) gives Right.
            if (card.GetFirstHalf() == card.GetSecondHalf())
                return ConnectCardType.Both;
            else if (card.GetFirstHalf() < card.GetSecondHalf())
                return ConnectCardType.Left;
            else
                return ConnectCardType.Right;
        }

        /// <summary>
        /// Shows the face of every drag tile, active or not, with no mask, but only in Play mode.
        /// </summary>
        internal void m_LighCanDragCard()
        {
            if (_enType != t_EnCard.Play)
                return;

            for (var i = 0; i < m_CardDragAry.Length; i++)
            {
                m_CardDragAry[i].ShowFront();
            }
        }

        /// <summary>
        /// Same effect as m_LighCanDragCard(): unmasks every drag tile's face, in Play mode only.
        /// </summary>
        internal void LightAllDragCard()
        {
            if (_enType != t_EnCard.Play)
                return;

            foreach (var card in m_CardDragAry)
            {
                card.ShowFront();
            }
        }

        /// <summary>
        /// Tests whether the tile fits a table end with point tableCardPoint_1 and which way it
        /// joins. No match returns false with Both, and a double returns Both. If the first half
        /// matches, the left end gets Right and the right end Left; if only the second half
        /// matches, this is reversed. Example: tile (3,5) on left end 3 gives Right, and tile (5,3)
        /// on left end 3 gives Left.
        /// </summary>
        private bool m_CanHitCard(UIGame42Card card, int tableCardPoint_1, bool isLeft, out ConnectCardType connectCardType)
        {
            if (card.GetFirstHalf() != tableCardPoint_1 && card.GetSecondHalf() != tableCardPoint_1)
            {
                connectCardType = ConnectCardType.Both;
                return false;
            }
            else
            {
                if (card.GetFirstHalf() == card.GetSecondHalf())
                {
                    connectCardType = ConnectCardType.Both;
                }
                else if (card.GetFirstHalf() == tableCardPoint_1)
                {
                    connectCardType = isLeft ? ConnectCardType.Right : ConnectCardType.Left;
                }
                else
                {
                    connectCardType = isLeft ? ConnectCardType.Left : ConnectCardType.Right;
                }
            }

            return true;
        }

        /// <summary>
        /// Called on every drag update with the pointer's world position. Two separate height tests
        /// against this object's y run in turn: the first decides between hand reordering and table
        /// mode, the second whether to highlight a table side.
        /// </summary>
        private void _OnDragging(int index, Vector3 pst)
        {
            _curCardDragIndex = index;
            Vector3 cardCntPst = transform.position;
            // Only the first crossing into Table moves the tile to the list's tail, so the other
            // tiles close the gap once rather than on every update.
            if (pst.y - cardCntPst.y > _cardHeight)
            {
                if (_curDragType == t_EnDrag.Hand)
                {
                    _curDragType = t_EnDrag.Table;
                    _replaceCardToTail(index);
                }
            }
            else
            {
                // Below the threshold the tile is back in the hand and is reinserted at the slot
                // under the pointer.
                _curDragType = t_EnDrag.Hand;
                _changeHandCardSeqLayout(index, pst);
            }


            // With _cardHeight at 140, a pointer 60 units up highlights a side while the hand is
            // still being reordered, because 60 exceeds 50 but not 140.
            if (pst.y - cardCntPst.y > _cardPutTableHeight)
            {
                _ChangeCurInstancePut(index, pst);
            }
            else
            {
                // Clears the table highlight when the pointer is low.
                UIGame42Root.Instance.ChangeCardTableColor(UIGame42CardTable.t_EnTableCardForwardType.None);
            }
        }

        /// <summary> 灰掉不能放的 </summary>
        internal void grayCanDragCard()
        {
            // Reapplies the light and mask pass with the table ends from the last
            // m_LighCanDragCard call, only while the player may play to the table.
            if (_isMyDragTurn)
            {
                m_LighCanDragCard(_isFirstTurn, _tableLeftPutPoint, _tableRightPutPoint);
            }
        }

        internal void DisplayCardHide()
        {
            // Deactivates every table display tile.
            for (int i = 0; i < m_CardDisplayAry.Length; i++)
            {
                m_CardDisplayAry[i].Deactivate();
            }
        }

        internal void DisplayCardHide_1()
        {
            // Same result as DisplayCardHide.
            foreach (var card in m_CardDisplayAry)
            {
                card.Deactivate();
            }
        }

        /// <summary>
        /// Same rules as m_CanHitCard; this is the version the drag-begin code calls.
        /// </summary>
        private bool CanHitCard(UIGame42Card card, int tableCardPoint_1, bool isLeft, out ConnectCardType connectCardType)
        {
            if (card.GetFirstHalf() != tableCardPoint_1 && card.GetSecondHalf() != tableCardPoint_1)
            {
                connectCardType = ConnectCardType.Both;
                return false;
            }
            else
            {
                if (card.GetFirstHalf() == card.GetSecondHalf())
                {
                    connectCardType = ConnectCardType.Both;
                }
                else if (card.GetFirstHalf() == tableCardPoint_1)
                {
                    connectCardType = isLeft ? ConnectCardType.Right : ConnectCardType.Left;
                }
                else
                {
                    connectCardType = isLeft ? ConnectCardType.Left : ConnectCardType.Right;
                }
            }

            return true;
        }

        internal void DisplayOpenOne(int openCount)
        {
            // Hides the first openCount opened-face images, clamped to the array length; a zero or
            // negative count hides none.
            int showCount = Mathf.Min(openCount, m_CardOpenAry.Length);
            for (int i = 0; i < showCount; i++)
            {
                m_CardOpenAry[i].gameObject.SetActive(false);
            }
        }

        internal void ForwardCardOutLook()
        {
            // Rebuilds the slot layout without touching drag handlers: slot i at (40 + 70 * i, 0),
            // with world centres offset by half a slot, 35 units.
            if (m_CardDragAry.Length > 0)
            {
                _cardPstLst.Clear();
                _cardWorldPst.Clear();
                Vector2 first = new Vector2(40, 0);
                Vector2 second = new Vector2(_cardWidth, 0);
                Vector2 hand = second / 2;
                for (int i = 0; i < m_CardDragAry.Length; i++)
                {
                    _cardPstLst.Add(first + second * i);
                    m_CardDragAry[i].SetAnchoredPosition(_cardPstLst[i]);
                    _cardWorldPst.Add(m_CardDragAry[i].GetPosition() + hand);
                }

                // Drag height is twice the first tile's height times this object's world y scale:
                // a half size y of 50 at scale 1 gives 200.
                _cardHeight = (m_CardDragAry[0].GetHalfSize() * 2).y * 2 * transform.lossyScale.y;
            }
        }

        internal void OtherForwardCardDisplay(bool isForStand, bool isCardCntRootShow)
        {
            // Shown and standing gives Play, shown and not standing gives Watch, not shown gives
            // Wait.
            if (isCardCntRootShow)
            {
                _enType = isForStand ? t_EnCard.Play : t_EnCard.Watch;
            }
            else
            {
                _enType = t_EnCard.Wait;
            }


            if (m_CardDragRootGo != null)
                m_CardDragRootGo.SetActive(_enType == t_EnCard.Play);

            if (m_CardCntRootGo != null)
                m_CardCntRootGo.SetActive(_enType == t_EnCard.Watch);

            // The fly card's parent is hidden on every mode change.
            if (m_FlyCard != null)
                m_FlyCard.transform.parent.gameObject.SetActive(false);
        }

        internal void SetHandCardAllLight(int cardCnt)
        {
            // A count below zero or above the tile count changes nothing; otherwise the first
            // cardCnt tiles become active and face up while the rest keep their state.
            if (cardCnt < 0 || m_CardDragAry.Length < cardCnt)
                return;
            for (int i = 0; i < cardCnt; i++)
            {
                m_CardDragAry[i].Activate();
                m_CardDragAry[i].ShowFront();
            }
        }

        internal void SetHandCardAllLight_1(int cardCnt)
        {
            // Same checks and effect as SetHandCardAllLight.
            if (cardCnt < 0 || cardCnt > m_CardDragAry.Length)
                return;
            for (int n = 0; n < cardCnt; n++)
            {
                var card = m_CardDragAry[n];
                card.Activate();
                card.ShowFront();
            }
        }

        private void _ChangeDragSequence(int index, Vector3 t)
        {
            // Compares the slot under the pointer with the tile's current list position; when they
            // are equal there is no re-layout, so the tween is not restarted on every update.
            int temp = _GetCardSeqLayoutIndex(t);
            int old = _cardsDragDisLst.FindIndex(a => a == m_CardDragAry[index]);
            if (temp == old)
                return;
            _cardsDragDisLst.Remove(m_CardDragAry[index]);
            _cardsDragDisLst.Insert(temp, m_CardDragAry[index]);
            // Zero delay: the other tiles slide at once to make room.
            _ChangeHandCardSeqLayout(0.000000f);
        }

        /// <summary>
        /// 桌面展示的卡牌
        /// </summary>
        /// <param name="pai"></param>
        internal void SetTableCardDisplay(int[] pai)
        {
            // Shows the first min(display count, pai.Length) tiles with masked faces and
            // deactivates the rest; null shows none. Example: five display tiles and a three-value
            // array show tiles 0 to 2.
            if (pai == null)
            {
                DisplayCardHide();
            }

            // Passing zero hides the count label whatever the mode.
            _HandCardCount(0);

            var temp = pai == null ? 0 : Mathf.Min(m_CardDisplayAry.Length, pai.Length);
            for (int i = 0; i < temp; i++)
            {
                m_CardDisplayAry[i].SetValue(pai[i]);
                m_CardDisplayAry[i].Activate();
                m_CardDisplayAry[i].ShowFrontMask();
            }


            for (int i = temp; i < m_CardDisplayAry.Length; i++)
            {
                m_CardDisplayAry[i].Deactivate();
            }
        }

        internal void SetTableCardDisplay_1(int[] pai)
        {
            // Same outcome as SetTableCardDisplay, done in one loop.
            if (pai == null)
            {
                DisplayCardHide();
            }

            _HandCardCount(0);

            int showCnt = pai == null ? 0 : Mathf.Min(m_CardDisplayAry.Length, pai.Length);
            for (int n = 0; n < m_CardDisplayAry.Length; n++)
            {
                var card = m_CardDisplayAry[n];
                if (n < showCnt)
                {
                    card.SetValue(pai[n]);
                    card.Activate();
                    card.ShowFrontMask();
                }
                else
                {
                    card.Deactivate();
                }
            }
        }

        internal void HandCardAllBack(int cardCnt)
        {
            // Out-of-range counts leave the hand untouched; otherwise the first cardCnt tiles show
            // their backs and the rest are deactivated.
            if (cardCnt < 0 || m_CardDragAry.Length < cardCnt)
                return;
            for (int i = 0; i < cardCnt; i++)
            {
                m_CardDragAry[i].Activate();
                m_CardDragAry[i].ShowBack();
            }

            for (int i = cardCnt; i < m_CardDragAry.Length; i++)
            {
                m_CardDragAry[i].Deactivate();
            }
        }

        internal void grabWhoSth_1()
        {
            // Grants this seat one play to the table; the grant is cleared again on a table drop.
            _isMyDragTurn = true;
        }

        /// <summary>
        /// 使能
        /// </summary>
        internal void m_SetDragEnable(bool enable)
        {
            // Enables or disables the drag component on every tile; each tile must carry one,
            // since the GetComponent result is used without a check.
            for (var i = 0; i < m_CardDragAry.Length; i++)
            {
                m_CardDragAry[i].GetComponent<UIGame42PlayerCardDrag>().enabled = enable;
            }
        }

        internal void m_SetDragEnable_1(bool enable)
        {
            // Same effect as m_SetDragEnable.
            foreach (var card in m_CardDragAry)
            {
                card.GetComponent<UIGame42PlayerCardDrag>().enabled = enable;
            }
        }

        /// <summary>
        /// 设置自己的手牌
        /// </summary>
        /// <param name="cards"></param>
        internal void SetHandCard(int[] cards)
        {
            // cards must not be null. The array is kept by reference; values beyond the tile count
            // are ignored, and tiles without a value are deactivated.
            _cards = cards;

            var len = Mathf.Min(m_CardDragAry.Length, cards.Length);
            for (var i = 0; i < len; i++)
            {
                m_CardDragAry[i].Activate();
                m_CardDragAry[i].ShowFront();
                m_CardDragAry[i].SetValue(cards[i]);
            }

            for (var i = len; i < m_CardDragAry.Length; i++)
            {
                m_CardDragAry[i].Deactivate();
            }
        }

        private void _ChangeHandCardSeqLayout(float delayD = 0)
        {
            // Kills the running layout tween so two sequences never move the same tile at once.
            if(_cardMoveSeq !=null)
                _cardMoveSeq.Kill();
            _cardMoveSeq = DOTween.Sequence();
            for (var i = 0; i < _cardsDragDisLst.Count; i++)
            {
                // Every move is inserted at time 0, so all tiles slide together over 0.2 seconds;
                // the i-th tile in list order goes to slot i, which is how list order becomes
                // screen order.
                _cardMoveSeq.Insert(0, _cardsDragDisLst[i].MoveAnchorTo(_cardPstLst[i], 0.2f));
            }

            // Callers pass 0.8 after removing a tile and 0 while dragging.
            _cardMoveSeq.SetDelay(delayD);
            // The completion handler clears _cardMoveSeq so later code sees no tween running.
            _cardMoveSeq.OnComplete(_OnInsertComplete);
        }

        private void m_ReLayout_Hand(int index)
        {
            // Performs the same steps as _replaceCardToHand.
            m_ResetHandState();
            _curCardDragIndex = index;
            _curDragType = t_EnDrag.Hand;
            m_CardDragAry[index].StartDrag();
            _cardsDragDisLst.Clear();
            for (var i = 0; i < m_CardDragAry.Length; i++)
            {
                if (m_CardDragAry[i].IsActive())
                {
                    _cardsDragDisLst.Add(m_CardDragAry[i]);
                }
            }


            if (_isMyDragTurn)
            {
                if (_isFirstTurn)
                {
                    cardPutInTable midCard = new cardPutInTable();
                    midCard.card = m_CardDragAry[index].GetValue();
                    midCard.connectType = _GetCardConnectType(m_CardDragAry[index]);

                    var arys = UIGame42Root.Instance.GetCanPutTableWorldPoint(midCard, null, null);
                    if (arys[0] != null)
                        _midPutPst = (_curForwardType == UIWhirlScp.t_EnForward.For180) ? arys[0][0] : arys[0][1];
                    else
                        _midPutPst = Vector3.zero;
                }
                else
                {
                    cardPutInTable left = null;
                    cardPutInTable right = null;
                    ConnectCardType connectCardType = ConnectCardType.Both;

                    if (CanHitCard(m_CardDragAry[index], _tableLeftPutPoint, true, out connectCardType))
                    {
                        left = new cardPutInTable();
                        left.card = m_CardDragAry[index].GetValue();
                        left.connectType = connectCardType;
                    }

                    if (CanHitCard(m_CardDragAry[index], _tableRightPutPoint, false, out connectCardType))
                    {
                        right = new cardPutInTable();
                        right.card = m_CardDragAry[index].GetValue();
                        right.connectType = connectCardType;
                    }

                    var arys = UIGame42Root.Instance.GetCanPutTableWorldPoint(null, left, right);
                    _leftPutPst = _rightPutPst = Vector3.one * 7777;
                    if (arys[1] != null)
                        _leftPutPst = (_curForwardType == UIWhirlScp.t_EnForward.For180) ? arys[1][0] : arys[1][1];
                    if (arys[2] != null)
                        _rightPutPst = (_curForwardType == UIWhirlScp.t_EnForward.For180) ? arys[2][0] : arys[2][1];
                }
            }
        }

        /// <summary>
        /// Stops a pending drop coroutine and layout tween, then snaps every tile to its slot, so
        /// an unfinished drop cannot move tiles during a new drag.
        /// </summary>
        internal void m_ResetHandState()
        {
            if (_dragEndCor != null)
            {
                StopCoroutine(_dragEndCor);
                _dragEndCor = null;
            }

            if (_cardMoveSeq != null)
            {
                _cardMoveSeq.Kill();
                _cardMoveSeq = null;
            }

            ProtectedResetAllCardStandLookPos();
        }

        internal void OnTurnEnd()
        {
            // Same steps as m_ResetHandState.
            if (_dragEndCor != null)
            {
                StopCoroutine(_dragEndCor);
                _dragEndCor = null;
            }

            if (_cardMoveSeq != null)
            {
                _cardMoveSeq.Kill();
                _cardMoveSeq = null;
            }

            ProtectedResetAllCardStandLookPos();
        }

        internal void ForwardCardInterCount(int cardCnt)
        {
            // The label's parent shows only in Watch mode with a nonzero count; the text is
            // updated even while hidden.
            if (m_HandCardCntTxt != null)
            {
                m_HandCardCntTxt.transform.parent.gameObject.SetActive(_enType == t_EnCard.Watch && cardCnt != 0);
                m_HandCardCntTxt.text = (cardCnt).ToString();
            }

            if (m_HandCardLastOneGo != null)
            {
                m_HandCardLastOneGo.SetActive(false);
            }
        }

        internal void grayCanDragCard_2()
        {
            // Same as grayCanDragCard.
            if (_isMyDragTurn)
            {
                m_LighCanDragCard(_isFirstTurn, _tableLeftPutPoint, _tableRightPutPoint);
            }
        }

        private void _ChangeHandCardSeqLayout_1(float delayD = 0.000000f)
        {
            // Same steps as _ChangeHandCardSeqLayout.
            if (_cardMoveSeq != null)
                _cardMoveSeq.Kill();
            _cardMoveSeq = DOTween.Sequence();
            for (int i = 0; i < _cardsDragDisLst.Count; i++)
            {
                _cardMoveSeq.Insert(0, _cardsDragDisLst[i].MoveAnchorTo(_cardPstLst[i], 0.2f));
            }

            _cardMoveSeq.SetDelay(delayD);
            _cardMoveSeq.OnComplete(_OnInsertComplete);
        }

        internal void RemoveCardFromHand(int index)
        {
            // Out-of-range indexes are ignored. The tile is deactivated and the list rebuilt from
            // the tiles still active, so after 0.8 seconds the remaining tiles slide left into
            // slots 0, 1 and onward.
            if (index < 0 || m_CardDragAry.Length <= index)
                return;

            m_CardDragAry[index].Deactivate();
            _cardsDragDisLst.Clear();
            for (var i = 0; i < m_CardDragAry.Length; i++)
            {
                if (m_CardDragAry[i].IsActive())
                {
                    _cardsDragDisLst.Add(m_CardDragAry[i]);
                }
            }

            _ChangeHandCardSeqLayout(0.8f);
        }

        internal UIGame42Card SetMetaDumpHandOne()
        {
            // Returns null without side effects if the fly card or the count label is not
            // assigned.
            if (m_FlyCard == null)
                return null;
            if (m_HandCardCntTxt == null)
                return null;

            m_FlyCard.Activate();
            m_FlyCard.ShowBack();
            m_FlyCard.SetAnchoredPosition(Vector2.zero);
            // The fly card's parent moves under the count panel's parent and copies that panel's
            // transform, so a later animation starts where the count is shown; the caller receives
            // the card active and face down.
            m_FlyCard.transform.parent.SetParent(m_HandCardCntTxt.transform.parent.parent);
            m_FlyCard.transform.parent.position = m_HandCardCntTxt.transform.parent.position;
            m_FlyCard.transform.parent.rotation = m_HandCardCntTxt.transform.parent.rotation;
            m_FlyCard.transform.parent.localScale = m_HandCardCntTxt.transform.parent.localScale;
            m_FlyCard.transform.parent.gameObject.SetActive(true);
            return m_FlyCard;
        }

        private void _changeHandCardSeqLayout(int index, Vector3 t)
        {
            // Same steps as _ChangeDragSequence; this is the version called while dragging.
            int temp = _GetCardSeqLayoutIndex(t);
            int old = _cardsDragDisLst.FindIndex(a => a == m_CardDragAry[index]);
            if (temp == old)
                return;
            _cardsDragDisLst.Remove(m_CardDragAry[index]);
            _cardsDragDisLst.Insert(temp, m_CardDragAry[index]);
            _ChangeHandCardSeqLayout(0.000000f);
        }

        internal void m_LighCanDragCard(bool isFirst, int tableCardPoint_1, int tableCardPoint_2)
        {
            // Outside Play mode it returns before storing the ends, so later drags keep using the
            // values stored last.
            if (_enType != t_EnCard.Play)
                return;
            // These stored values drive the drop-point query at the next drag begin.
            _isFirstTurn = isFirst;
            _tableLeftPutPoint = tableCardPoint_1;
            _tableRightPutPoint = tableCardPoint_2;
            for (int i = 0; i < m_CardDragAry.Length; i++)
            {
                // A tile lights when either half equals either end, or on the first turn; all
                // others are masked. With ends 4 and 6, tile (6,1) lights and tile (2,3) is
                // masked.
                if (m_CardDragAry[i].GetFirstHalf() == tableCardPoint_1 || m_CardDragAry[i].GetFirstHalf() == tableCardPoint_2 || m_CardDragAry[i].GetSecondHalf() == tableCardPoint_1 || m_CardDragAry[i].GetSecondHalf() == tableCardPoint_2 || _isFirstTurn)
                {
                    m_CardDragAry[i].ShowFront();
                }
                else
                {
                    m_CardDragAry[i].ShowFrontMask();
                }
            }
        }

        internal UIGame42Card GetContinueCard()
        {
            // Same result as SetMetaDumpHandOne.
            if (m_FlyCard == null)
                return null;
            if (m_HandCardCntTxt == null)
                return null;

            m_FlyCard.Activate();
            m_FlyCard.ShowBack();
            m_FlyCard.SetAnchoredPosition(Vector2.zero);
            m_FlyCard.transform.parent.SetParent(m_HandCardCntTxt.transform.parent.parent);
            m_FlyCard.transform.parent.position = m_HandCardCntTxt.transform.parent.position;
            m_FlyCard.transform.parent.rotation = m_HandCardCntTxt.transform.parent.rotation;
            m_FlyCard.transform.parent.localScale = m_HandCardCntTxt.transform.parent.localScale;
            m_FlyCard.transform.parent.gameObject.SetActive(true);
            return m_FlyCard;
        }


        private void m_Dragging(int index, Vector3 t)
        {
            // Same steps as _OnDragging.
            _curCardDragIndex = index;
            Vector3 cardCntPst = transform.position;
            if (t.y - cardCntPst.y > _cardHeight)
            {
                if (_curDragType == t_EnDrag.Hand)
                {
                    _curDragType = t_EnDrag.Table;
                    _replaceCardToTail(index);
                }
            }
            else
            {
                _curDragType = t_EnDrag.Hand;
                _changeHandCardSeqLayout(index, t);
            }

            if (t.y - cardCntPst.y > _cardPutTableHeight)
            {
                _ChangeCurInstancePut(index, t);
            }
            else
            {
                UIGame42Root.Instance.ChangeCardTableColor(UIGame42CardTable.t_EnTableCardForwardType.None);
            }
        }

        private void _ChangeCurInstancePut(int index, Vector3 t)
        {
            // Without a turn grant, neither the choice nor the table colour changes.
            if (!_isMyDragTurn)
                return;
            if (_isFirstTurn)
            {
                _curChoiceType = UIGame42CardTable.t_EnTableCardForwardType.Mid;
                UIGame42Root.Instance.ChangeCardTableColor(UIGame42CardTable.t_EnTableCardForwardType.Mid);
            }
            else
            {
                // The nearer end wins, and a tie goes to Right. An end the root gave no point for
                // keeps the Vector3.one * 7777 set at drag begin and is compared like any other
                // point.
                float distanceLeft = Vector3.Distance(t, _leftPutPst);
                float distanceRight = Vector3.Distance(t, _rightPutPst);

                if (distanceLeft < distanceRight)
                {
                    _curChoiceType = UIGame42CardTable.t_EnTableCardForwardType.Left;
                    UIGame42Root.Instance.ChangeCardTableColor(UIGame42CardTable.t_EnTableCardForwardType.Left);
                }
                else
                {
                    _curChoiceType = UIGame42CardTable.t_EnTableCardForwardType.Right;
                    UIGame42Root.Instance.ChangeCardTableColor(UIGame42CardTable.t_EnTableCardForwardType.Right);
                }
            }
        }

        internal void m_ResetDragByIndex(int curDrag)
        {
            // Same steps as RemoveCardFromHand.
            if (curDrag < 0 || m_CardDragAry.Length <= curDrag)
                return;
            m_CardDragAry[curDrag].Deactivate();
            _cardsDragDisLst.Clear();
            for (var i = 0; i < m_CardDragAry.Length; i++)
            {
                if (m_CardDragAry[i].IsActive())
                {
                    _cardsDragDisLst.Add(m_CardDragAry[i]);
                }
            }

            _ChangeHandCardSeqLayout(0.8f);
        }

        internal void prepareDisplayCardToPlayer(int cardCnt)
        {
            // Activates the first cardCnt tiles and deactivates the rest without changing which
            // face shows; out-of-range counts do nothing.
            if (cardCnt < 0 || m_CardDragAry.Length < cardCnt)
                return;

            for (var i = 0; i < cardCnt; i++)
            {
                m_CardDragAry[i].Activate();
            }

            for (var i = cardCnt; i < m_CardDragAry.Length; i++)
            {
                m_CardDragAry[i].Deactivate();
            }
        }

        internal void prepareDisplayCardToPlayer_1(int cardCnt)
        {
            // Same outcome as prepareDisplayCardToPlayer.
            if (cardCnt < 0 || cardCnt > m_CardDragAry.Length)
                return;

            for (var n = 0; n < m_CardDragAry.Length; n++)
            {
                if (n < cardCnt)
                    m_CardDragAry[n].Activate();
                else
                    m_CardDragAry[n].Deactivate();
            }
        }

        internal void SetPositionHandIn()
        {
            // Same layout and height steps as ForwardCardOutLook.
            if (m_CardDragAry.Length > 0)
            {
                _cardPstLst.Clear();
                _cardWorldPst.Clear();
                Vector2 first = new Vector2(40, 0);
                Vector2 second = new Vector2(_cardWidth, 0);
                Vector2 hand = second / 2;
                for (int i = 0; i < m_CardDragAry.Length; i++)
                {
                    _cardPstLst.Add(first + second * i);
                    m_CardDragAry[i].SetAnchoredPosition(_cardPstLst[i]);
                    _cardWorldPst.Add(m_CardDragAry[i].GetPosition() + hand);
                }

                _cardHeight = (m_CardDragAry[0].GetHalfSize() * 2).y * 2 * transform.lossyScale.y;
            }
        }

        internal UIGame42Card GetCardFlyByIndex(int dragCardIndex)
        {
            // Returns null if the fly card is missing or the index is out of range.
            if (m_FlyCard == null)
                return null;
            if (dragCardIndex < 0 || m_CardDragAry.Length <= dragCardIndex)
                return null;

            m_FlyCard.Activate();
            m_FlyCard.ShowBack();
            m_FlyCard.SetAnchoredPosition(Vector2.zero);
            // Scale is reset so the fly card matches the hand tile once its parent copies that
            // tile's transform below.
            m_FlyCard.SetScale(Vector3.one);

            // The fly card's parent goes under the hand tile's parent at the tile's position,
            // rotation and scale, and is shown face down.
            m_FlyCard.transform.parent.SetParent(m_CardDragAry[dragCardIndex].transform.parent);
            m_FlyCard.transform.parent.position = m_CardDragAry[dragCardIndex].transform.position;
            m_FlyCard.transform.parent.rotation = m_CardDragAry[dragCardIndex].transform.rotation;
            m_FlyCard.transform.parent.localScale = m_CardDragAry[dragCardIndex].transform.localScale;
            m_FlyCard.transform.parent.gameObject.SetActive(true);
            return m_FlyCard;
        }

        private void _Drop(int index, Vector3 t, Quaternion r)
        {
            // Stores the coroutine so a new drag or a reset can stop it.
            _dragEndCor = StartCoroutine(m_Drop_Cor(index, t, r));
        }

        private void _Drop_1(int index, Vector3 t, Quaternion r)
        {
            // Same as _Drop; this is the end-drag handler that Init binds.
            _dragEndCor = StartCoroutine(m_Drop_Cor(index, t, r));
        }

        private IEnumerator m_Drop_Cor(int index, Vector3 t, Quaternion r)
        {
            // A live layout tween is killed first so it cannot fight the drop placement.
            if (_cardMoveSeq != null)
                _cardMoveSeq.Kill();
            // Position of the dropped tile in list order before any change.
            int old = _cardsDragDisLst.FindIndex(a => a == m_CardDragAry[index]);
            bool isPutTable = false;
            int putCardValue = -1;

            // Any drop more than 50 above this object counts as Table, even if the drag never
            // crossed _cardHeight.
            if (t.y - transform.position.y > _cardPutTableHeight)
                _curDragType = t_EnDrag.Table;

            if (_curDragType == t_EnDrag.Table)
            {
                // A table drop with a turn grant uses up the grant, takes the tile out of the hand
                // and waits for the root's fly animation.
                if (_isMyDragTurn)
                {
                    _isMyDragTurn = false;
                    m_CardDragAry[index].Deactivate();
                    _cardsDragDisLst.Remove(m_CardDragAry[index]);
                    isPutTable = true;
                    putCardValue = m_CardDragAry[index].GetValue();
                    yield return UIGame42Root.Instance.CardFlyToTable(_curChoiceType, m_CardDragAry[index].GetValue(), t, _curForwardType);
                }
                else
                {
                    // A table drop without a grant is handled like a hand drop: the tile is
                    // reinserted at the slot under the pointer.
                    int temp = _GetCardSeqLayoutIndex(t);
                    if (temp != old)
                    {
                        old = temp;
                        _cardsDragDisLst.Remove(m_CardDragAry[index]);
                        _cardsDragDisLst.Insert(temp, m_CardDragAry[index]);
                    }

                    _cardsDragDisLst[old].ShowFront();
                    // The tile is placed at the drop point so the layout tween below slides it
                    // into its slot from there.
                    _cardsDragDisLst[old].SetWorldPosition(t);
                }
            }
            else
            {
                _cardsDragDisLst[old].ShowFront();
                _cardsDragDisLst[old].SetWorldPosition(t);
            }

            // Re-lays the hand and waits for the tween to finish, or one frame when no sequence is
            // stored.
            _ChangeHandCardSeqLayout(0.000000f);
            if (_cardMoveSeq != null)
                yield return _cardMoveSeq.WaitForCompletion();
            else
                yield return null;

            // putCardValue stays -1 unless a tile was played, so the root hears only of real
            // plays, and only after the hand has settled.
            if (putCardValue != -1)
            {
                UIGame42Root.Instance.OnCardPutToTable(_curChoiceType, putCardValue, t);
            }

            if (onDragEndCardSync != null)
            {
                // Values are read in list order, so the callback receives the new arrangement;
                // after a play the played tile is missing from it.
                int[] cards = new int[_cardsDragDisLst.Count];
                for (int i = 0; i < _cardsDragDisLst.Count; i++)
                {
                    cards[i] = _cardsDragDisLst[i].GetValue();
                }

                onDragEndCardSync(cards);
            }

            // Drag state is cleared before the cancel notice, so the hand is idle when the root
            // reacts.
            _cardsDragDisLst.Clear();
            _curCardDragIndex = -1;
            if (!isPutTable)
            {
                UIGame42Root.Instance.OnCardDragCancel();
            }

            // Cleared last so a later reset does not try to stop a finished coroutine.
            _dragEndCor = null;
        }

        private IEnumerator _DropCor_1(int index, Vector3 t, Quaternion r)
        {
            // Returns the same enumerator as m_Drop_Cor without starting it.
            return m_Drop_Cor(index, t, r);
        }

        private void _replaceCardToHand(int index)
        {
            // Begin-drag handler. The reset runs first so leftover tween or drop work cannot move
            // tiles during the new drag; then the list is rebuilt from the active tiles in array
            // order.
            m_ResetHandState();
            _curCardDragIndex = index;
            _curDragType = t_EnDrag.Hand;
            m_CardDragAry[index].StartDrag();
            _cardsDragDisLst.Clear();
            for (var i = 0; i < m_CardDragAry.Length; i++)
            {
                if (m_CardDragAry[i].IsActive())
                {
                    _cardsDragDisLst.Add(m_CardDragAry[i]);
                }
            }


            // Drop points are requested only with a turn grant; otherwise the tile can only be
            // reordered.
            if (_isMyDragTurn)
            {
                if (_isFirstTurn)
                {
                    // On the first turn the tile goes to the middle, and its join direction comes
                    // from its own halves.
                    cardPutInTable midCard = new cardPutInTable();
                    midCard.card = m_CardDragAry[index].GetValue();
                    midCard.connectType = _GetCardConnectType(m_CardDragAry[index]);

                    // The reply is read at index 0 for the middle, 1 for the left end and 2 for
                    // the right end; each entry is a point pair chosen by seat direction.
                    var arys = UIGame42Root.Instance.GetCanPutTableWorldPoint(midCard, null, null);
                    if (arys[0] != null)
                        _midPutPst = (_curForwardType == UIWhirlScp.t_EnForward.For180) ? arys[0][0] : arys[0][1];
                    else
                        _midPutPst = Vector3.zero;
                }
                else
                {
                    // Otherwise each end is offered only if the tile fits it; a null end tells the
                    // root that side is not available.
                    cardPutInTable left = null;
                    cardPutInTable right = null;
                    ConnectCardType connectCardType = ConnectCardType.Both;
                    if (CanHitCard(m_CardDragAry[index], _tableLeftPutPoint, true, out connectCardType))
                    {
                        left = new cardPutInTable();
                        left.card = m_CardDragAry[index].GetValue();
                        left.connectType = connectCardType;
                    }

                    if (CanHitCard(m_CardDragAry[index], _tableRightPutPoint, false, out connectCardType))
                    {
                        right = new cardPutInTable();
                        right.card = m_CardDragAry[index].GetValue();
                        right.connectType = connectCardType;
                    }

                    var arys = UIGame42Root.Instance.GetCanPutTableWorldPoint(null, left, right);
                    // Both points start at Vector3.one * 7777 and are replaced only for the ends
                    // the root answers.
                    _leftPutPst = _rightPutPst = Vector3.one * 7777;
                    if (arys[1] != null)
                        _leftPutPst = (_curForwardType == UIWhirlScp.t_EnForward.For180) ? arys[1][0] : arys[1][1];
                    if (arys[2] != null)
                        _rightPutPst = (_curForwardType == UIWhirlScp.t_EnForward.For180) ? arys[2][0] : arys[2][1];
                }
            }
        }

        private void _replaceCardToTail(int index)
        {
            // Moves the dragged tile to the end of the list and re-lays at once, so the other
            // tiles close the gap.
            int old = _cardsDragDisLst.FindIndex(a => a == m_CardDragAry[index]);
            _cardsDragDisLst.Remove(m_CardDragAry[index]);
            _cardsDragDisLst.Add(m_CardDragAry[index]);
            _ChangeHandCardSeqLayout(0.000000f);
        }

        private void _replaceCardToTail_1(int index)
        {
            // Same steps as _replaceCardToTail.
            var card = m_CardDragAry[index];
            int old = _cardsDragDisLst.FindIndex(a => a == m_CardDragAry[index]);
            _cardsDragDisLst.Remove(card);
            _cardsDragDisLst.Add(card);
            _ChangeHandCardSeqLayout(0.000000f);
        }

        private void _OnInsertComplete()
        {
            // Clears the reference once the tween finishes, so callers can test for a running
            // layout with a null check.
            _cardMoveSeq = null;
        }

        private ConnectCardType _GetCardConnectType_1(UIGame42Card card)
        {
            // Same rule as _GetCardConnectType.
            if (card.GetFirstHalf() == card.GetSecondHalf())
                return ConnectCardType.Both;
            else if (card.GetFirstHalf() < card.GetSecondHalf())
                return ConnectCardType.Left;
            else
                return ConnectCardType.Right;
        }

        private void m_CheckChoice(int index, Vector3 t)
        {
            // Same side choice as _ChangeCurInstancePut.
            if (!_isMyDragTurn)
                return;
            if (_isFirstTurn)
            {
                _curChoiceType = UIGame42CardTable.t_EnTableCardForwardType.Mid;
                UIGame42Root.Instance.ChangeCardTableColor(UIGame42CardTable.t_EnTableCardForwardType.Mid);
            }
            else
            {
                float distanceLeft = Vector3.Distance(t, _leftPutPst);
                float distanceRight = Vector3.Distance(t, _rightPutPst);

                if (distanceLeft < distanceRight)
                {
                    _curChoiceType = UIGame42CardTable.t_EnTableCardForwardType.Left;
                    UIGame42Root.Instance.ChangeCardTableColor(UIGame42CardTable.t_EnTableCardForwardType.Left);
                }
                else
                {
                    _curChoiceType = UIGame42CardTable.t_EnTableCardForwardType.Right;
                    UIGame42Root.Instance.ChangeCardTableColor(UIGame42CardTable.t_EnTableCardForwardType.Right);
                }
            }
        }

        internal void DisplayCardCount(int showCount)
        {
            // Same effect as DisplayOpenOne: hides the first showCount opened images.
            showCount = Mathf.Min(showCount, m_CardOpenAry.Length);
            for (int i = 0; i < showCount; i++)
            {
                m_CardOpenAry[i].gameObject.SetActive(false);
            }
        }

        internal void OtherForwardCardDisplay_1(bool isForStand, bool isCardCntRootShow)
        {
            // Same mode rules as OtherForwardCardDisplay.
            if (isCardCntRootShow)
            {
                _enType = isForStand ? t_EnCard.Play : t_EnCard.Watch;
            }
            else
            {
                _enType = t_EnCard.Wait;
            }


            if (m_CardDragRootGo != null)
                m_CardDragRootGo.SetActive(_enType == t_EnCard.Play);

            if (m_CardCntRootGo != null)
                m_CardCntRootGo.SetActive(_enType == t_EnCard.Watch);

            if (m_FlyCard != null)
                m_FlyCard.transform.parent.gameObject.SetActive(false);
        }

        /// <summary>
        /// 这个只是显示方式 不是真正的牌
        /// </summary>
        /// <param name="cardCnt"></param>
        internal void DisplayHandCardHideCount(int cardCnt)
        {
            // Same effect as HandCardAllBack: backs for the first cardCnt tiles, the rest
            // deactivated.
            if (cardCnt < 0 || m_CardDragAry.Length < cardCnt)
                return;
            for (int i = 0; i < cardCnt; i++)
            {
                m_CardDragAry[i].Activate();
                m_CardDragAry[i].ShowBack();
            }

            for (int i = cardCnt; i < m_CardDragAry.Length; i++)
            {
                m_CardDragAry[i].Deactivate();
            }
        }

        internal void DisableAllDrag()
        {
            // Takes away the turn grant and, if a drag is running, ends it through that tile's
            // drag component.
            try
            {
                _isMyDragTurn = false;
                if (_curCardDragIndex != -1)
                {
                    m_CardDragAry[_curCardDragIndex].GetComponent<UIGame42PlayerCardDrag>().EndDrag();
                }
            }
            catch (Exception)
            {
                // If ending the drag throws, every tile is re-initialised and told to end its drag
                // through any drag component it has.
                foreach (var card in m_CardDragAry)
                {
                    card.Init();

                    var cardDrag = card.GetComponent<UIGame42PlayerCardDrag>();
                    if (cardDrag != null)
                    {
                        cardDrag.EndDrag();
                    }
                }
            }
        }

        internal void forwardCardDisplayOnLeft(bool isFirst, int tableCardPoint_1, int tableCardPoint_2)
        {
            // Same steps and lighting rule as m_LighCanDragCard(bool, int, int).
            if (_enType != t_EnCard.Play)
                return;
            _isFirstTurn = isFirst;
            _tableLeftPutPoint = tableCardPoint_1;
            _tableRightPutPoint = tableCardPoint_2;
            for (int i = 0; i < m_CardDragAry.Length; i++)
            {
                if (m_CardDragAry[i].GetFirstHalf() == tableCardPoint_1 || m_CardDragAry[i].GetFirstHalf() == tableCardPoint_2 || m_CardDragAry[i].GetSecondHalf() == tableCardPoint_1 || m_CardDragAry[i].GetSecondHalf() == tableCardPoint_2 || _isFirstTurn)
                {
                    m_CardDragAry[i].ShowFront();
                }
                else
                {
                    m_CardDragAry[i].ShowFrontMask();
                }
            }
        }

        internal void ProtectedResetAllCardStandLookPos()
        {
            // Puts each tile at its slot by array index; _cardPstLst must already hold one entry
            // per tile, which the layout methods ensure.
            for (int i = 0; i < m_CardDragAry.Length; i++)
            {
                m_CardDragAry[i].SetAnchoredPosition(_cardPstLst[i]);
            }
        }

        internal void ProtectedResetAllCardStandLookPos_1()
        {
            // Same effect as ProtectedResetAllCardStandLookPos.
            for (int n = 0; n < m_CardDragAry.Length; n++)
            {
                var card = m_CardDragAry[n];
                card.SetAnchoredPosition(_cardPstLst[n]);
            }
        }

        /// <summary>
        /// 把牌的面显示出来
        /// </summary>
        /// <param name="openCount"></param>
        /// <param name="sprite"></param>
        internal void SetCurrentOneUpLook(int openCount, Sprite sprite)
        {
            // Out-of-range indexes are ignored. The opened image at that index shows the given
            // sprite at native size, and the drag tile at the same index is hidden in its place.
            if (0 <= openCount && openCount < m_CardOpenAry.Length)
            {
                m_CardOpenAry[openCount].gameObject.SetActive(true);
                m_CardOpenAry[openCount].sprite = sprite;
                m_CardOpenAry[openCount].SetNativeSize();
                m_CardDragAry[openCount].Deactivate();
            }
        }

        internal void _HandCardCount(int cardCnt)
        {
            // Same rules as ForwardCardInterCount.
            if (m_HandCardCntTxt != null)
            {
                m_HandCardCntTxt.transform.parent.gameObject.SetActive(_enType == t_EnCard.Watch && cardCnt != 0);
                m_HandCardCntTxt.text = (cardCnt).ToString();
            }

            if (m_HandCardLastOneGo != null)
            {
                m_HandCardLastOneGo.SetActive(false);
            }
        }

        private int _GetCardSeqLayoutWholeJourney(Vector3 pst)
        {
            // Same slot search as _GetCardSeqLayoutIndex, using a loop that breaks at the first
            // slot to the right of the pointer.
            int seqIndex = 0;
            if (pst.x < _cardWorldPst[0].x)
            {
                seqIndex = 0;
            }
            else if (pst.x > _cardWorldPst[_cardsDragDisLst.Count - 1].x)
            {
                seqIndex = _cardsDragDisLst.Count - 1;
            }
            else
            {
                for (int i = 0; i < _cardsDragDisLst.Count; i++)
                {
                    if (pst.x > _cardWorldPst[i].x)
                        seqIndex++;
                    else
                        break;
                }
            }

            if (seqIndex >= _cardsDragDisLst.Count)
                seqIndex = _cardsDragDisLst.Count - 1;
            return seqIndex;
        }

        private int _GetCardSeqLayoutIndex(Vector3 pst)
        {
            // Counts the slots whose world centre lies left of the pointer, clamped to the list.
            // With centres at x 100, 170 and 240: x 200 gives 2, x 50 gives 0 and x 300 gives 2.
            int lastIndex = _cardsDragDisLst.Count - 1;
            int result = 0;
            if (pst.x < _cardWorldPst[0].x)
            {
                result = 0;
            }
            else if (pst.x > _cardWorldPst[lastIndex].x)
            {
                result = lastIndex;
            }
            else
            {
                while (result < _cardsDragDisLst.Count && pst.x > _cardWorldPst[result].x)
                {
                    result++;
                }
            }

            return result > lastIndex ? lastIndex : result;
        }

        internal void grabWhoSth()
        {
            // Same as grabWhoSth_1.
            _isMyDragTurn = true;
        }

        internal void SetOtherForward(UIWhirlScp.t_EnForward whirlScp)
        {
            // Same layout and handler binding as Init, but takes the direction value directly.
            _curForwardType = whirlScp;
            if (m_FlyCard != null)
                m_FlyCard.Init();

            if (m_CardDragAry.Length > 0)
            {
                _cardPstLst.Clear();
                _cardWorldPst.Clear();
                Vector2 first = new Vector2(40, 0);
                Vector2 second = new Vector2(_cardWidth, 0);
                Vector2 hand = second / 2;
                for (int i = 0; i < m_CardDragAry.Length; i++)
                {
                    _cardPstLst.Add(first + second * i);
                    m_CardDragAry[i].SetAnchoredPosition(_cardPstLst[i]);
                    _cardWorldPst.Add(m_CardDragAry[i].GetPosition() + hand);
                }
            }

            UIGame42PlayerCardDrag plyDrag = null;
            for (int i = 0; i < m_CardDragAry.Length; i++)
            {
                m_CardDragAry[i].Init();

                plyDrag = m_CardDragAry[i].GetComponent<UIGame42PlayerCardDrag>();
                if (plyDrag != null)
                {
                    // A per-iteration copy; without it every closure would share the loop variable
                    // and see its final value.
                    int index = i;
                    plyDrag.onBeginDrag = () => _replaceCardToHand(index);
                    plyDrag.onDragging = a => _OnDragging(index, a);
                    plyDrag.onEndDrag = (a, r) => _Drop_1(index, a, r);
                }
            }

            // Height comes from the last tile's drag component; if that last tile has none, the
            // height is 0.
            _cardHeight = plyDrag == null ? 0 : (plyDrag.GetComponent<UIGame42Card>().GetHalfSize() * 2).y * 2 * transform.lossyScale.y;

            for (int i = 0; i < m_CardDisplayAry.Length; i++)
            {
                m_CardDisplayAry[i].Init();
            }
        }

        internal void Init(UIWhirlScp.Direction forward)
        {
            // Sets the seat direction, lays out the slots and binds each tile's drag handlers; it
            // must run before any drag, since the slot lists and handlers come from here.
            _curForwardType = (UIWhirlScp.t_EnForward)forward;
            if (m_FlyCard != null)
                m_FlyCard.Init();

            if (m_CardDragAry.Length > 0)
            {
                _cardPstLst.Clear();
                _cardWorldPst.Clear();
                Vector2 start = new Vector2(40, 0);
                Vector2 step = new Vector2(_cardWidth, 0);
                Vector2 halfStep = step / 2;
                for (int n = 0; n < m_CardDragAry.Length; n++)
                {
                    Vector2 pst = start + step * n;
                    _cardPstLst.Add(pst);
                    m_CardDragAry[n].SetAnchoredPosition(pst);
                    // World centre is the tile's world position plus half a slot (35 units), used
                    // for the slot lookup.
                    _cardWorldPst.Add(m_CardDragAry[n].GetPosition() + halfStep);
                }
            }

            UIGame42PlayerCardDrag cardDrag = null;
            for (int n = 0; n < m_CardDragAry.Length; n++)
            {
                var card = m_CardDragAry[n];
                card.Init();
                cardDrag = card.GetComponent<UIGame42PlayerCardDrag>();
                if (cardDrag == null)
                    continue;

                // Copied per iteration so each closure captures its own tile index.
                int cardIndex = n;
                cardDrag.onBeginDrag = () => _replaceCardToHand(cardIndex);
                cardDrag.onDragging = pst => _OnDragging(cardIndex, pst);
                cardDrag.onEndDrag = (pst, rot) => _Drop_1(cardIndex, pst, rot);
            }

            // cardDrag holds the last tile's component; when that is null the height is 0, so any
            // drag above this object counts as Table.
            if (cardDrag == null)
                _cardHeight = 0;
            else
                _cardHeight = (cardDrag.GetComponent<UIGame42Card>().GetHalfSize() * 2).y * 2 * transform.lossyScale.y;

            foreach (var card in m_CardDisplayAry)
            {
                // Display tiles are re-initialised too, so table-display calls start from a known
                // state.
                card.Init();
            }
        }

        /// <summary>
        /// 还原所有手牌
        /// </summary>
        internal void Revert()
        {
            // Same steps as DisableAllDrag.
            try
            {
                _isMyDragTurn = false;
                if (_curCardDragIndex != -1)
                {
                    m_CardDragAry[_curCardDragIndex].GetComponent<UIGame42PlayerCardDrag>().EndDrag();
                }
            }
            catch (Exception)
            {
                for (int i = 0; i < m_CardDragAry.Length; i++)
                {
                    m_CardDragAry[i].Init();

                    var plyDrag = m_CardDragAry[i].GetComponent<UIGame42PlayerCardDrag>();
                    if (plyDrag != null)
                    {
                        plyDrag.EndDrag();
                    }
                }
            }
        }

        /// <summary>
        /// Clears the stored sequence reference, like _OnInsertComplete.
        /// </summary>
        private void _OnTweenComplete()
        {
            _cardMoveSeq = null;
        }

        /// <summary>
        /// 设置手牌的显示
        /// </summary>
        /// <param name="cards"></param>
        internal void SetHandCard_1(int[] cards)
        {
            // Same outcome as SetHandCard, done in one loop; cards must not be null.
            _cards = cards;

            int showCnt = Mathf.Min(m_CardDragAry.Length, cards.Length);
            for (int n = 0; n < m_CardDragAry.Length; n++)
            {
                var card = m_CardDragAry[n];
                if (n < showCnt)
                {
                    card.Activate();
                    card.ShowFront();
                    card.SetValue(cards[n]);
                }
                else
                {
                    card.Deactivate();
                }
            }
        }

        internal void DisplayCardOpenOne(int openCount, Sprite sprite)
        {
            // Same effect as SetCurrentOneUpLook.
            if (0 <= openCount && openCount < m_CardOpenAry.Length)
            {
                m_CardOpenAry[openCount].gameObject.SetActive(true);
                m_CardOpenAry[openCount].sprite = sprite;
                m_CardOpenAry[openCount].SetNativeSize();
                m_CardDragAry[openCount].Deactivate();
            }
        }

        internal UIGame42Card GetCardFlyByIndex_1(int dragCardIndex)
        {
            // Same result as GetCardFlyByIndex.
            if (m_FlyCard == null)
                return null;
            if (dragCardIndex < 0 || m_CardDragAry.Length <= dragCardIndex)
                return null;

            m_FlyCard.Activate();
            m_FlyCard.ShowBack();
            m_FlyCard.SetAnchoredPosition(Vector2.zero);
            m_FlyCard.SetScale(Vector3.one);

            m_FlyCard.transform.parent.SetParent(m_CardDragAry[dragCardIndex].transform.parent);
            m_FlyCard.transform.parent.position = m_CardDragAry[dragCardIndex].transform.position;
            m_FlyCard.transform.parent.rotation = m_CardDragAry[dragCardIndex].transform.rotation;
            m_FlyCard.transform.parent.localScale = m_CardDragAry[dragCardIndex].transform.localScale;
            m_FlyCard.transform.parent.gameObject.SetActive(true);
            return m_FlyCard;
        }

        internal void WholeForwardCardFly()
        {
            // Hides the fly card's parent if a fly card is assigned.
            if (m_FlyCard != null)
                m_FlyCard.transform.parent.gameObject.SetActive(false);
        }

        internal void ShowPlayerCard(bool isShow)
        {
            // Shows or hides the whole hand object.
            gameObject.SetActive(isShow);
        }

        /// <summary>
        /// The exchange hint with the number of tiles to exchange.
        /// </summary>
        internal void ShowChgHint(bool isShow, int chgCount, int previewNum)
        {
            // The root follows isShow; the count text changes only when shown, so a hidden hint
            // keeps its old number.
            m_ChgHintRoot.SetActive(isShow);
            if (isShow)
            {
                m_ChgHintTxt.text = chgCount.ToString();
            }
        }

        /// <summary>
        /// Puts every hand tile upright again.
        /// </summary>
        internal void StopCardShake()
        {
            for (int i = 0; i < m_CardDragAry.Length; i++)
            {
                // Resets the rotation of every tile, active or not.
                m_CardDragAry[i].SetLocalEulerAngles(Vector3.zero);
            }
        }

        internal void StopCardDotLight()
        {
            m_CardDotLight.SetActive(false);
        }

        /// <summary>
        /// Shows one dot per tile for the first count tiles; a count below zero shows none.
        /// </summary>
        internal void RefreshCardCountDotActive(int count)
        {
            // Counts above the number of dots show every dot.
            for (int i = 0; i < m_CardCountDots.Length; i++)
            {
                m_CardCountDots[i].SetActive(i < count);
            }
        }

        /// <summary>
        /// Hides the opened faces, so the hand shows its own tiles again.
        /// </summary>
        internal void ResetLackOfOrder()
        {
            // Changes only the opened images; drag tiles keep whatever active state they had.
            DisplayOpenOne(m_CardOpenAry.Length);
        }

        /// <summary>
        /// Returns the tile at index, or null when the index is out of range.
        /// </summary>
        internal UIGame42Card GetCard(int index)
        {
            if (index < 0 || m_CardDragAry.Length <= index)
                return null;
            return m_CardDragAry[index];
        }

        /// <summary>
        /// The first flipped tiles have finished turning: their opened faces give way to the tiles.
        /// </summary>
        internal void RefreshCardBack(int flipped)
        {
            // Hides the first flipped opened images, then activates those tiles face up; counts
            // beyond the tile total stop at the array end, and a zero or negative count changes
            // nothing.
            DisplayOpenOne(flipped);
            for (int i = 0; i < Mathf.Min(flipped, m_CardDragAry.Length); i++)
            {
                m_CardDragAry[i].Activate();
                m_CardDragAry[i].ShowFront();
            }
        }

        internal void WholeForwardCardFly_1()
        {
            // Same as WholeForwardCardFly.
            if (m_FlyCard == null)
                return;
            m_FlyCard.transform.parent.gameObject.SetActive(false);
        }
    }
}
