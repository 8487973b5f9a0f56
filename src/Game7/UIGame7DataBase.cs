/*
 * Switches between four data pages (payout, statistic, history and limit) found among this
 * object's children, and keeps at most one of them shown through CurShowingPage. MyStart must run
 * first, because it fills the page fields and hides every page, and the other methods dereference
 * those fields. Callers push data into a page with SetData and open, toggle or hide pages with
 * ShowDataPage, SpecialOpen, OpenDefaultPage and CloseAllPage.
 */
using UnityEngine;

namespace Game7
{
	public class UIGame7DataBase : MonoBehaviour
	{
		public enum enDataPageType
		{
			Payout,
			Statistic,
			History,
			Limit
		}

		private UIGame7DataPayout mDataPayout;

		private UIGame7DataStatistic mDataStatistic;

		private UIGame7DataHistory mDataHistory;

		private UIGame7DataPayout mDataLimit;

		/// <summary>
		/// Page currently visible, or null when none is; it is compared by reference against the
		/// four page fields.
		/// </summary>
		private UIGame7DataBase CurShowingPage;

		public bool CurPageIsHistory => CurShowingPage == mDataHistory;

		public bool ShowDataPage(enDataPageType pageType, bool toggle)
		{
			UIGame7DataBase uIGame7DataBase = null;
			// The current page is hidden before the target is chosen, so when toggle is set and
			// the same page is requested, the early return below leaves it hidden.
			if (CurShowingPage != null)
			{
				CurShowingPage.Close();
			}
			switch (pageType)
			{
			case enDataPageType.Payout:
				uIGame7DataBase = mDataPayout;
				break;
			case enDataPageType.Statistic:
				uIGame7DataBase = mDataStatistic;
				break;
			case enDataPageType.History:
				uIGame7DataBase = mDataHistory;
				break;
			case enDataPageType.Limit:
				uIGame7DataBase = mDataLimit;
				break;
			}
			// Toggle example: with Payout showing, requesting Payout hides it and returns false,
			// while requesting Statistic switches to Statistic and returns true.
			if (toggle)
			{
				if (CurShowingPage != uIGame7DataBase)
				{
					CurShowingPage = uIGame7DataBase;
				}
				else
				{
					CurShowingPage = null;
					return false;
				}
			}
			else
			{
				CurShowingPage = uIGame7DataBase;
			}
			CurShowingPage.Show();
			return true;
		}

		private void Show()
		{
			base.gameObject.SetActive(true);
		}

		private void OnDestroy()
		{
			mDataPayout = null;
			mDataStatistic = null;
			mDataHistory = null;
			mDataLimit = null;
			CurShowingPage = null;
		}

		public void SetData(enDataPageType pageType, object data)
		{
			switch (pageType)
			{
			case enDataPageType.Payout:
				mDataPayout.SetData(data);
				break;
			case enDataPageType.Statistic:
				mDataStatistic.SetData(data);
				break;
			case enDataPageType.History:
				mDataHistory.SetData(data);
				break;
			case enDataPageType.Limit:
				mDataLimit.SetData(data);
				break;
			}
		}

		public void ClearData()
		{
			mDataHistory.ClearData();
		}

		public bool CurIsHistoryPageOpen()
		{
			return CurShowingPage == mDataHistory;
		}

		public bool CurIsStatisticPageOpen()
		{
			return CurShowingPage == mDataStatistic;
		}

		public bool SpecialOpen(enDataPageType pageType)
		{
			// Opens the page only when none is showing, so a page that is already open is never
			// replaced.
			if (CurShowingPage == null)
			{
				ShowDataPage(pageType, false);
				return true;
			}
			return false;
		}

		public void OpenDefaultPage()
		{
			if (CurShowingPage == null && UIGame7Root.Instance.GetCurScenceStatus() == ScenceStatus.GameScene)
			{
				CurShowingPage = mDataPayout;
				CurShowingPage.Show();
			}
		}

		private void Close()
		{
			base.gameObject.SetActive(false);
		}

		public void CloseAllPage()
		{
			CurShowingPage = null;
			mDataHistory.Close();
			mDataStatistic.Close();
			mDataPayout.Close();
			mDataLimit.Close();
		}

		public void MyStart()
		{
			mDataPayout = GetComponentInChildren<UIGame7DataPayout>();
			mDataStatistic = GetComponentInChildren<UIGame7DataStatistic>();
			mDataHistory = GetComponentInChildren<UIGame7DataHistory>();
			// The second UIGame7DataPayout among the children serves as the limit page, so at
			// least two must exist or the indexing throws.
			mDataLimit = GetComponentsInChildren<UIGame7DataPayout>()[1];
			mDataStatistic.Init();
			mDataPayout.Close();
			mDataStatistic.Close();
			mDataHistory.Close();
			mDataLimit.Close();
		}
	}
}
