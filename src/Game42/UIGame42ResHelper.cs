/*
 * Holds sprite arrays assigned in the inspector and serves them through a static Instance that
 * Awake sets. Card-point lookups count from 1, lack-point lookups count from 0, and any
 * out-of-range request returns null. The array getters hand back the serialized arrays themselves.
 */
using UnityEngine;

namespace Game42
{
    internal class UIGame42ResHelper : MonoBehaviour
    {
        [SerializeField]
        private Sprite[] m_CardPoint;
        [SerializeField]
        private Sprite[] m_LackPoint;

        [SerializeField]
        private Sprite[] mEmojAllSpriteLists;

        [SerializeField]
        private Sprite[] m_CardOpenSpt;

        /// <summary>
        /// Null until a helper has run Awake; if several exist, the one that woke last is stored.
        /// </summary>
        internal static UIGame42ResHelper Instance { get; private set; }

        private void Awake()
        {
            Instance = this;
        }
        /// <summary>
        /// Maps point 1..Length to index point-1. With 13 sprites, 1 gives [0] and 13 gives [12],
        /// while 0 or 14 gives null. GetCardPointSprite returns exactly the same result.
        /// </summary>
        internal Sprite GetCardPoint(int point)
        {
            if (m_CardPoint.Length == 0)
            {
                return null;
            }
            if (point <= 0 || point > m_CardPoint.Length)
            {
                return null;
            }
            return m_CardPoint[point - 1];
        }
        internal Sprite GetCardPointSprite(int point)
        {
            if (m_CardPoint.Length == 0)
            {
                return null;
            }
            if (point <= 0 || point > m_CardPoint.Length)
            {
                return null;
            }
            return m_CardPoint[point - 1];
        }
        /// <summary>
        /// Valid indexes run from 0 to Length-1. GetLackPointSprite returns the same result.
        /// </summary>
        internal Sprite GetLackPoint(int index)
        {
            if (m_LackPoint.Length == 0)
            {
                return null;
            }
            if (index < 0 || index >= m_LackPoint.Length)
            {
                return null;
            }
            return m_LackPoint[index];
        }
        /// <summary>
        /// Returns the array reference itself, not a copy, so a caller that writes into it changes
        /// what every later call sees.
        /// </summary>
        internal Sprite[] GetAllEmojSprites()
        {
            return mEmojAllSpriteLists;
        }

        internal Sprite GetLackPointSprite(int index)
        {
            if (m_LackPoint.Length == 0)
            {
                return null;
            }
            if (index < 0 || index >= m_LackPoint.Length)
            {
                return null;
            }
            return m_LackPoint[index];
        }
        internal Sprite[] GetEmojSprites()
        {
            return mEmojAllSpriteLists;
        }
        internal Sprite[] GetCardOpenSprites()
        {
            return m_CardOpenSpt;
        }
        internal Sprite[] GetAllCardOpenSprites()
        {
            return m_CardOpenSpt;
        }
    }
}
