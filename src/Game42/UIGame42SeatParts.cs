using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Game42
{
    /// <summary>
    /// The pips a player has shown to lack, one mark each.
    /// </summary>
    internal class UIGame42PlayerLack : MonoBehaviour
    {
        [SerializeField] Image[] m_LackImgs;

        internal void RefreshSpOverData(int[] notHaveDice)
        {
            int count = notHaveDice == null ? 0 : Mathf.Min(notHaveDice.Length, m_LackImgs.Length);
            for (int i = 0; i < m_LackImgs.Length; i++)
            {
                m_LackImgs[i].gameObject.SetActive(i < count);
                if (i < count)
                {
                    m_LackImgs[i].sprite = UIGame42ResHelper.Instance.GetLackPoint(notHaveDice[i]);
                }
            }
        }
    }

    /// <summary>
    /// A Gaple seat's chat bubble.
    /// </summary>
    internal class UIGame42PlayerTalk : UIGame4Talk
    {
    }

    /// <summary>
    /// A number drawn with digit sprites, most significant digit first.
    /// </summary>
    internal class UIGame42ImageText : MonoBehaviour
    {
        [SerializeField] Sprite[] m_NumSprites;
        [SerializeField] Image[] m_Digits;

        internal void SetNums(int num)
        {
            string digits = num.ToString();
            for (int i = 0; i < m_Digits.Length; i++)
            {
                m_Digits[i].gameObject.SetActive(i < digits.Length);
                if (i < digits.Length)
                {
                    m_Digits[i].sprite = m_NumSprites[digits[i] - '0'];
                }
            }
        }
    }

    /// <summary>
    /// Drags a hand tile with the pointer and reports the drag's start, moves and end.
    /// </summary>
    internal class UIGame42PlayerCardDrag : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        internal Action onBeginDrag;
        internal Action<Vector3> onDragging;
        internal Action<Vector3, Quaternion> onEndDrag;

        private bool _dragging;

        public void OnBeginDrag(PointerEventData eventData)
        {
            if (!enabled)
            {
                return;
            }
            _dragging = true;
            if (onBeginDrag != null)
            {
                onBeginDrag();
            }
        }

        public void OnDrag(PointerEventData eventData)
        {
            if (!_dragging)
            {
                return;
            }
            transform.position = eventData.position;
            if (onDragging != null)
            {
                onDragging(transform.position);
            }
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            EndDrag();
        }

        internal void EndDrag()
        {
            if (!_dragging)
            {
                return;
            }
            _dragging = false;
            if (onEndDrag != null)
            {
                onEndDrag(transform.position, transform.rotation);
            }
        }
    }

    /// <summary>
    /// The tiles on the table; a tile is put at the middle (first play) or at the left or right end.
    /// </summary>
    internal class UIGame42CardTable : MonoBehaviour
    {
        internal enum t_EnTableCardForwardType
        {
            None,
            Mid,
            Left,
            Right,
        }
    }

    internal static class MathUtility
    {
        /// <summary>A time in whole seconds as a float, never below 0.</summary>
        internal static float GetMinFloat(int seconds)
        {
            return Mathf.Max(0, seconds);
        }
    }
}
