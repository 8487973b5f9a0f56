using UnityEngine;
using UnityEngine.UI;

namespace PointGame
{
    /// <summary>
    /// Texts of the point game.
    /// </summary>
    public enum PointGameTextKey
    {
        KEY_GAME5_SITDOWN_MONEY_NOT_ENOUGH = 701,
    }

    /// <summary>
    /// A point-game seat's card and head panel: the Texas panel with the table-size layout and the
    /// own seat's button style.
    /// </summary>
    public class UIPointPlayerPoker : UIGame4PlayerPoker
    {
        [SerializeField] GameObject mLayout5;
        [SerializeField] GameObject mLayout7;
        [SerializeField] Image mStyleImage;
        [SerializeField] Sprite[] mStyleSprites;

        /// <summary>Lays the panel out for a table of 5 or 7 seats; a seat out of play waits.</summary>
        public void SetLayout(int roomCount, bool isPlaying)
        {
            mLayout5.SetActive(roomCount == 5);
            mLayout7.SetActive(roomCount == 7);
            ShowWaitStatus(!isPlaying);
        }

        /// <summary>The operation buttons show on the own seat only, in the given style.</summary>
        public void SetOperateStyle(bool isSelf, int style)
        {
            mStyleImage.gameObject.SetActive(isSelf);
            mStyleImage.sprite = mStyleSprites[style];
        }
    }

    /// <summary>
    /// The point game's table root: the Texas root with the table's size, its seat slots and the
    /// seat chosen to sit on.
    /// </summary>
    public class RootForPointGame : UIGame4Root
    {
        [SerializeField] Transform[] mFiveSeats;
        [SerializeField] Transform[] mSevenSeats;

        /// <summary>The seat index the player clicked to sit on.</summary>
        public int mCurSitNum;

        public static RootForPointGame GetPointRoot()
        {
            return GetInstance() as RootForPointGame;
        }

        /// <summary>The table size, 5 or 7 seats, from the room entered.</summary>
        public int GetSeatCount()
        {
            ClientProto.SC_CMD_ROOM_ENTER_body room = LobbyManager.GetInstance().GetEnterRoomData();
            return room != null && room.members != null && room.members.Length > 5 ? 7 : 5;
        }

        public Transform GetFiveSeat(int seat)
        {
            return mFiveSeats[seat];
        }

        public Transform GetSevenSeat(int seat)
        {
            return mSevenSeats[seat];
        }
    }
}

/// <summary>
/// Point-game (domino) sounds; a clip is named after its key.
/// </summary>
public enum PointGameSoundKey
{
    DOMINO_CLICK,
}
