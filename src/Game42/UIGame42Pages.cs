using System.Collections;
using DG.Tweening;
using UnityEngine;

namespace Game42
{
    /// <summary>
    /// The intro of a Gaple table: the own player's mark jumps from its start place to its seat.
    /// </summary>
    internal class UIGame42ForUICardStart : MonoBehaviour
    {
        [SerializeField] Transform m_JumpStart;
        [SerializeField] Transform m_JumpEnd;
        [SerializeField] Transform m_Chara;

        private Tweener _jump;

        internal Transform[] GetJumpAniPos()
        {
            return new Transform[] { m_JumpStart, m_JumpEnd };
        }

        internal IEnumerator JumpMyCharaIn()
        {
            m_Chara.position = m_JumpStart.position;
            _jump = m_Chara.DOMove(m_JumpEnd.position, 0.5f);
            while (_jump.IsActive())
            {
                yield return null;
            }
        }

        internal void SkipJumpMyCharaIn()
        {
            if (_jump != null)
            {
                _jump.Kill(true);
            }
        }

        /// <summary>The jump leads into the countdown, so skipping the countdown ends it too.</summary>
        internal void SkipUiCountDown()
        {
            SkipJumpMyCharaIn();
        }
    }

    /// <summary>
    /// The leave-table confirmation of a Gaple table.
    /// </summary>
    internal class UIGame42BackPage : MonoBehaviour
    {
        internal static void PageOpen()
        {
            UIManager.ShowGameWindow("UIGame42BackPage", GameConst.GameName.Gaple.ToString());
        }
    }

    /// <summary>
    /// The chat page of a Gaple table.
    /// </summary>
    internal class UIGame42ChatPage : MonoBehaviour
    {
        internal static void PageOpen()
        {
            UIManager.ShowGameWindow("UIGame42ChatPage", GameConst.GameName.Gaple.ToString());
        }
    }
}
