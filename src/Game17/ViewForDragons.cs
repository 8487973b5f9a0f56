/*
 * Shows one GameObject of m_Pages at a time and steps through them with two buttons, stopping at
 * both ends instead of wrapping around.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Game17
{
    /// <summary>
    /// A paged view: one page shows at a time; the previous and next buttons turn the pages.
    /// </summary>
    public class ViewForDragons : MonoBehaviour
    {
        [SerializeField] GameObject[] m_Pages;
        [SerializeField] Button m_PrevBtn;
        [SerializeField] Button m_NextBtn;

        private int _page;

        public void MyStart()
        {
            // Removing before adding keeps repeated MyStart calls from registering each listener
            // twice.
            m_PrevBtn.onClick.RemoveListener(OnPrev);
            m_NextBtn.onClick.RemoveListener(OnNext);
            m_PrevBtn.onClick.AddListener(OnPrev);
            m_NextBtn.onClick.AddListener(OnNext);
        }

        public void GoToStartPost(int page)
        {
            // The clamp keeps OnPrev on page 0 and OnNext on the last page; with three pages, 3
            // becomes 2.
            _page = Mathf.Clamp(page, 0, m_Pages.Length - 1);
            for (int i = 0; i < m_Pages.Length; i++)
            {
                m_Pages[i].SetActive(i == _page);
            }
        }

        public int GetPage()
        {
            return _page;
        }

        void OnPrev()
        {
            GoToStartPost(_page - 1);
        }

        void OnNext()
        {
            GoToStartPost(_page + 1);
        }
    }
}
