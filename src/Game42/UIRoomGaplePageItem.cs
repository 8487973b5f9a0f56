/*
 * Shows one Gaple room in a room list and reports a play click with that room's id. SetRoom and
 * BindRoom fill the texts, the fast marker, the play/full state and up to one head and name per
 * seat from a GAPLEProto.oneRoom, then record the room id and index. Both use the GameObject's
 * name as a cache key, so binding the same index twice in a row skips the update. Start adds the
 * click listener and OnDestroy removes it. The remaining helpers read or write the RectTransform's
 * anchoredPosition and sizeDelta.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Game42
{
    internal class UIRoomGaplePageItem : MonoBehaviour
    {
        [SerializeField]
        protected Button m_PlayButton;

        [SerializeField]
        protected Text m_RoomIDTxt;

        [SerializeField]
        protected Text m_MinBetTxt;

        /// <summary>
        /// Seat names by seat index, filled from room.playerName.
        /// </summary>
        [SerializeField]
        protected Text[] m_SeatNameAry;

        /// <summary>
        /// Each Image's parent GameObject is what gets shown or hidden for its seat.
        /// </summary>
        [SerializeField]
        protected Image[] m_SeatHeadAry;

        [SerializeField]
        protected GameObject m_PlayGo;

        [SerializeField]
        protected GameObject m_FullGo;

        [SerializeField]
        protected GameObject m_FastGo;

        /// <summary>
        /// Receives _roomId. When it is null, a click only plays the sound.
        /// </summary>
        internal Action<int> onRoomEnterClick;

        /// <summary>
        /// 0 until a room is bound.
        /// </summary>
        protected int _roomId;

        /// <summary>
        /// -1 until a room is bound or an index is set.
        /// </summary>
        protected int _index = -1;

        /// <summary>
        /// Writes _index only, not the GameObject name, so it has no effect on the skip check in
        /// SetRoom and BindRoom.
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName]
        public void SetIndex(int index)
        {
            this._index = index;
        }

        /// <summary>
        /// Assumes the transform is a RectTransform, as does every size and position helper here.
        /// </summary>
        public void SetPosition(Vector2 position)
        {
            (this.transform as RectTransform).anchoredPosition = position;
        }

        /// <summary>
        /// Same as OnPlayClicked: plays a Game6 click sound through LocManager, then invokes the
        /// callback.
        /// </summary>
        protected virtual void HandlePlayClick()
        {
            SoundManager.GetInstance().PlayAudioSource(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(Game6SoundKey.SevenPoker_CLICK));
            if (this.onRoomEnterClick != null)
            {
                this.onRoomEnterClick(this._roomId);
            }
        }

        public void MoveTo(Vector2 position)
        {
            (this.transform as RectTransform).anchoredPosition = position;
        }

        /// <summary>
        /// Listener added in Start. It passes the id of the most recently bound room, or 0 if no
        /// room has been bound.
        /// </summary>
        protected virtual void OnPlayClicked()
        {
            SoundManager.GetInstance().PlayAudioSource(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(Game6SoundKey.SevenPoker_CLICK));
            if (this.onRoomEnterClick != null)
            {
                this.onRoomEnterClick(this._roomId);
            }
        }

        [global::System.Runtime.CompilerServices.SpecialName]
        public int GetIndex()
        {
            return this._index;
        }

        /// <summary>
        /// sizeDelta equals the actual width only when the anchors are not stretched.
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName]
        public float GetWidth()
        {
            return (this.transform as RectTransform).sizeDelta.x;
        }

        /// <summary>
        /// Repeats the listener registration that Start performs.
        /// </summary>
        private void RegisterPlayButton()
        {
            if (this.m_PlayButton != null)
            {
                this.m_PlayButton.onClick.AddListener(this.OnPlayClicked);
            }
        }

        [global::System.Runtime.CompilerServices.SpecialName]
        public float GetHeight()
        {
            return (this.transform as RectTransform).sizeDelta.y;
        }

        [global::System.Runtime.CompilerServices.SpecialName]
        public float ReadHeight()
        {
            return (this.transform as RectTransform).sizeDelta.y;
        }

        /// <summary>
        /// Clearing the field afterwards makes any later removal skip the null check's body.
        /// </summary>
        private void OnDestroy()
        {
            if (this.m_PlayButton != null)
            {
                this.m_PlayButton.onClick.RemoveListener(this.OnPlayClicked);
                this.m_PlayButton = null;
            }
        }

        private void Start()
        {
            if (this.m_PlayButton != null)
            {
                this.m_PlayButton.onClick.AddListener(this.OnPlayClicked);
            }
        }

        [global::System.Runtime.CompilerServices.SpecialName]
        public float ReadWidth()
        {
            return (this.transform as RectTransform).sizeDelta.x;
        }

        [global::System.Runtime.CompilerServices.SpecialName]
        public int ReadIndex()
        {
            return this._index;
        }

        /// <summary>
        /// The object is activated before the check, so even a skipped bind leaves it visible.
        /// Returns false when the name already equals the index text, for example name "3" and
        /// index 3; in that case the row keeps its old contents even if the room data has changed.
        /// </summary>
        internal virtual bool SetRoom(int index, GAPLEProto.oneRoom room)
        {
            this.gameObject.SetActive(true);
            if (this.gameObject.name == index.ToString())
            {
                return false;
            }

            // Sets the GameObject name, which is the key checked above.
            this.name = index.ToString();
            UIHelper.SetNumberText(this.m_RoomIDTxt, room.roomId, false, 22);
            UIHelper.SetNumberText(this.m_MinBetTxt, room.blind, true, 20);
            this.m_FastGo.SetActive(room.fast);
            // Four players means full: a playerCount of 3 shows play, and 4 or more shows full.
            this.m_PlayGo.SetActive(room.playerCount < 4);
            this.m_FullGo.SetActive(room.playerCount >= 4);

            // Fills only the seats that have both an icon and a slot. With 2 icons and 4 heads,
            // seats 0 and 1 are filled and seats 2 and 3 are hidden by the next loop.
            int count = Mathf.Min(room.playerIcon.Length, this.m_SeatHeadAry.Length);
            for (int i = 0; i < count; i++)
            {
                this.m_SeatHeadAry[i].transform.parent.gameObject.SetActive(true);
                this.m_SeatHeadAry[i].sprite = UIManager.GetHeadIcon(room.playerIcon[i]);
                // A seat whose icon id resolves to no sprite is hidden.
                if (this.m_SeatHeadAry[i].sprite == null)
                {
                    this.m_SeatHeadAry[i].transform.parent.gameObject.SetActive(false);
                }
            }

            for (int i = count; i < this.m_SeatHeadAry.Length; i++)
            {
                this.m_SeatHeadAry[i].transform.parent.gameObject.SetActive(false);
            }

            // Seats beyond the names array are not cleared and keep whatever text they had before.
            count = Mathf.Min(room.playerName.Length, this.m_SeatNameAry.Length);
            for (int i = 0; i < count; i++)
            {
                UIHelper.SetText(this.m_SeatNameAry[i], room.playerName[i], 16);
            }

            // Set only on a successful bind, so a skipped bind keeps the previous room id for
            // clicks.
            this._roomId = room.roomId;
            this._index = index;
            return true;
        }

        /// <summary>
        /// Same removal as OnDestroy.
        /// </summary>
        private void UnregisterPlayButton()
        {
            if (this.m_PlayButton != null)
            {
                this.m_PlayButton.onClick.RemoveListener(this.OnPlayClicked);
                this.m_PlayButton = null;
            }
        }

        /// <summary>
        /// Produces the same result as SetRoom, but fills and hides the heads in a single loop.
        /// </summary>
        internal virtual bool BindRoom(int index, GAPLEProto.oneRoom room)
        {
            string key = index.ToString();
            this.gameObject.SetActive(true);
            if (this.gameObject.name == key)
            {
                return false;
            }

            this.name = key;
            UIHelper.SetNumberText(this.m_RoomIDTxt, room.roomId, false, 22);
            UIHelper.SetNumberText(this.m_MinBetTxt, room.blind, true, 20);
            this.m_FastGo.SetActive(room.fast);
            bool isFull = room.playerCount >= 4;
            this.m_PlayGo.SetActive(!isFull);
            this.m_FullGo.SetActive(isFull);

            int seatCount = Mathf.Min(room.playerIcon.Length, this.m_SeatHeadAry.Length);
            // Visits every head slot: a seat below seatCount is shown, then hidden again if no
            // sprite is found; every other seat is hidden.
            for (int seat = 0; seat < this.m_SeatHeadAry.Length; seat++)
            {
                Image head = this.m_SeatHeadAry[seat];
                if (seat < seatCount)
                {
                    head.transform.parent.gameObject.SetActive(true);
                    head.sprite = UIManager.GetHeadIcon(room.playerIcon[seat]);
                    if (head.sprite == null)
                    {
                        head.transform.parent.gameObject.SetActive(false);
                    }
                }
                else
                {
                    head.transform.parent.gameObject.SetActive(false);
                }
            }

            // As in SetRoom, name slots beyond nameCount keep their old text.
            int nameCount = Mathf.Min(room.playerName.Length, this.m_SeatNameAry.Length);
            for (int seat = 0; seat < nameCount; seat++)
            {
                UIHelper.SetText(this.m_SeatNameAry[seat], room.playerName[seat], 16);
            }

            this._roomId = room.roomId;
            this._index = index;
            return true;
        }

        /// <summary>
        /// Same as SetIndex.
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName]
        public void AssignIndex(int index)
        {
            this._index = index;
        }
    }
}
