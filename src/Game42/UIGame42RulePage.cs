/*
 * Runs the rule page, which holds two layouts: a plain set and a V-suffixed set of mask, root,
 * close button and dragon view. The static PUSH shows the window, keeps its instance in _myPointer
 * and slides both roots in while their masks fade up. Either close button or the static Pop plays
 * the reverse animation, and the window is hidden only when that animation finishes. Clicks on the
 * whirl control copy the current page from one dragon view to the other.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;

namespace Game42
{
    public class UIGame42RulePage : MonoBehaviour
    {
        [SerializeField] private Image m_Mask;
        [SerializeField] private RectTransform m_Root;
        [SerializeField] private Button m_RuleCloseButton;
        [SerializeField] private Game17.ViewForDragons m_ViewForDragon;
        [SerializeField] private Image m_MaskV;
        [SerializeField] private RectTransform m_RootV;
        [SerializeField] private Button m_RuleCloseButtonV;
        [SerializeField] private Game17.ViewForDragons m_ViewForDragonV;
        [SerializeField] private UIWhirlScp m_whirlScp;
        private Sequence _moveSeq;

        /// <summary>
        /// After a 0.1 second delay, sets the canvases on the first two children to sort order 555
        /// so they draw above canvases with lower orders.
        /// </summary>
        private IEnumerator Start()
        {
            yield return new WaitForSeconds(0.1f);
            transform.GetChild(0).GetComponent<Canvas>().sortingOrder = 555;
            transform.GetChild(1).GetComponent<Canvas>().sortingOrder = 555;
        }

		/// <summary>
		/// Each enable adds the close listeners again, so OnDisable has to clear them or clicks
		/// would run OnCloseRule more than once. Both dragon views restart on page 0.
		/// </summary>
		private void OnEnable()
		{
			if (m_RuleCloseButton != null)
				m_RuleCloseButton.onClick.AddListener(OnCloseRule);
			if (m_RuleCloseButtonV != null)
				m_RuleCloseButtonV.onClick.AddListener(OnCloseRule);
            if (m_ViewForDragon != null)
            {
                m_ViewForDragon.MyStart();
                m_ViewForDragon.GoToStartPost(0);
            }
            if (m_ViewForDragonV != null)
            {
                m_ViewForDragonV.MyStart();
                m_ViewForDragonV.GoToStartPost(0);
            }
            if (m_whirlScp != null)
                m_whirlScp.AddPicsClickEvent(OnChangeView);

        }

        private void OnDisable()
		{
			if (m_RuleCloseButton != null)
				m_RuleCloseButton.onClick.RemoveAllListeners();
			if (m_RuleCloseButtonV != null)
				m_RuleCloseButtonV.onClick.RemoveAllListeners();
		}

        void OnCloseRule()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlayAudioSource(LMMonoSingleton<Game42LocManager>.GetInstance().GetSoundName(Game42SoundKey.UICLOSE));
            GoToClose();
        }

        void OnChangeView(UIWhirlScp.Direction direction)
        {
            // Switching to one view copies the other view's page. If the V view shows page 2 when
            // Horizontal is chosen, the plain view also goes to page 2.
            if (direction == UIWhirlScp.Direction.Horizontal)
            {
                m_ViewForDragon.GoToStartPost(m_ViewForDragonV.GetPage());
            }
            else if (direction == UIWhirlScp.Direction.Vertical)
            {
                m_ViewForDragonV.GoToStartPost(m_ViewForDragon.GetPage());
            }
            
        }

        /// <summary>
        /// Returns 0 for null or empty input, and otherwise returns the total extra shrink. Each
        /// text first drops by value. When FitFontSize reports a positive overflow, every text
        /// drops by that amount. For example, with value 2 and all sizes 30, the first text goes to
        /// 28. An overflow of 3 then takes it to 25 and the second text to 27, and the second
        /// text's own step later brings it to 25.
        /// </summary>
        int SetChangeFontSize(Text[] list_array, int value)
        {
            if (list_array == null || list_array.Length == 0)
                return 0;
            

            int extendHeight = 0;
            int top_up_height = 0;
            for (int i = 0; i < list_array.Length; i++)
            {
                                                list_array[i].fontSize -= value;
                extendHeight = UIHelper.FitFontSize(list_array[i], list_array[i].fontSize);
                if (extendHeight > 0)
                {
                    for (int a = 0; a < list_array.Length; a++)
                        list_array[a].fontSize -= extendHeight;
                    top_up_height += extendHeight;
                }
            }

            return top_up_height;
        }
      
		public UIGame42RulePage() { }

		/// <summary>
		/// Holds the instance shown by the last successful PUSH. It is cleared when the close
		/// animation completes.
		/// </summary>
		private static UIGame42RulePage _myPointer = null;

		/// <summary>
		/// to be call by all the gameobjects/classes
		/// </summary>
		internal static void PUSH()
		{
            GameObject go = UIManager.ShowGameWindow(UIManager.UIGame42RulePage, GameConst.GameName.Gaple.ToString());
            // If the window or its component is missing, PUSH returns without touching _myPointer
            // or starting the animation.
            if (go == null)
                return;
            UIGame42RulePage myClass = go.GetComponent<UIGame42RulePage>();

			if (myClass == null)
				return;
			_myPointer = myClass;
			_myPointer.GoToBegin();

		}

		/// <summary>
		/// to be called to close the rule page
		/// </summary>
		internal static void Pop()
		{
			if (_myPointer == null)
				return;
			_myPointer.GoToClose();

		}



		void GoToBegin()
		{
            // Killing without completing keeps a running close from firing its OnComplete and
            // hiding the page that is being reopened.
            if (_moveSeq != null) _moveSeq.Kill(false);
			_moveSeq = DOTween.Sequence();
			var ongColor = m_Mask.color;
			ongColor.a = 1.0f;
			var bytColor = m_Mask.color;
			bytColor.a = 0.0f;
			m_Mask.color = bytColor;
			m_MaskV.color = bytColor;
			// Both roots begin below the view, at -666 and -1122. After a 0.30 second pause they
			// rise to 0 over 0.4 seconds, while both masks fade to full alpha in m_Mask's colour
			// over 0.2 seconds.
			_moveSeq.AppendInterval(0.30f);

			m_Root.anchoredPosition = new Vector2(0.0f, -666.0f);
			m_RootV.anchoredPosition = new Vector2(0.0f, -1122.0f);
			_moveSeq.Append(m_Root.DOAnchorPosY(0.0f, 0.4f));
			_moveSeq.Join(m_RootV.DOAnchorPosY(0.0f, 0.4f));
			_moveSeq.Join(m_Mask.DOColor(ongColor, 0.2f));
			_moveSeq.Join(m_MaskV.DOColor(ongColor, 0.2f));
		}


		/// <summary>
		/// Hide the background
		/// </summary>
		void GoToClose()
		{
			var ongColor = m_Mask.color;
			ongColor.a = 1.0f;
			var bytColor = m_Mask.color;
			bytColor.a = 0.0f;
			// The masks go opaque at once. The roots drop back to their start offsets over 0.4
			// seconds, and then the masks fade out over 0.2 seconds, so the close takes 0.6
			// seconds in all.
			m_Mask.color = ongColor;
			m_MaskV.color = ongColor;

            if (_moveSeq != null) _moveSeq.Kill(false);
			_moveSeq = DOTween.Sequence();
			_moveSeq.Append(m_Root.DOAnchorPosY(-666.0f, 0.4f));
			_moveSeq.Join(m_RootV.DOAnchorPosY(-1122.0f, 0.4f));
			_moveSeq.Append(m_Mask.DOColor(bytColor, 0.2f));
			_moveSeq.Join(m_MaskV.DOColor(bytColor, 0.2f));
			_moveSeq.OnComplete(delegate {
				Debug.Log("pop");
				_myPointer = null;
				UIManager.HideWindow(UIManager.UIGame42RulePage);
			});
		}
	}
}
