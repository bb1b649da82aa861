/*
 * Manages four data pages (payout, statistic, history and limit) under one panel and tracks the
 * page on display in CurShowingPage. InitPages or MyStart must run first. They find the page
 * components among the children, initialise the statistic page and hide all four, and every other
 * method relies on those fields being set. The open and show methods hide the current page, pick
 * the target by enDataPageType and activate it. The data setters pass an object payload to the
 * matching page without changing what is visible.
 */
namespace Game7
{
	using DG.Tweening;
	using UnityEngine;
	using UnityEngine.UI;

	public class UIGame7DataBase : MonoBehaviour
	{
		/// <summary>
		/// Each value selects which cached page field the open, show and set methods act on.
		/// </summary>
		public enum enDataPageType
		{
			Payout,
			Statistic,
			History,
			Limit
		}

		public bool CurPageIsHistory
		{
			// This is a reference comparison with the cached page, so it is false while nothing is
			// shown.
			get { return CurShowingPage == mDataHistory; }
		}

		public bool IsStatisticPageShowing()
		{
			return CurShowingPage == mDataStatistic;
		}

		public bool IsHistoryPageShowing()
		{
			return CurShowingPage == mDataHistory;
		}

		public bool IsHistoryPageActive()
		{
			return CurShowingPage == mDataHistory;
		}

		/// <summary>
		/// The payload is passed on unchanged and visibility is not touched; the page's own SetData
		/// decides what type it accepts.
		/// </summary>
		public void SetData(enDataPageType dataPageType, object data)
		{
			switch (dataPageType)
			{
				case enDataPageType.Payout:
					{
						mDataPayout.SetData(data);
						break;
					}
				case enDataPageType.Statistic:
					{
						mDataStatistic.SetData(data);
						break;
					}
				case enDataPageType.History:
					{
						mDataHistory.SetData(data);
						break;
					}
				case enDataPageType.Limit:
					{
						mDataLimit.SetData(data);
						break;
					}
			}
		}

		/// <summary>
		/// With canClose true the method toggles. If History is showing and History is requested,
		/// it is closed, CurShowingPage becomes null and false is returned. If Payout is showing,
		/// Payout is closed, History is shown and true is returned. With canClose false the target
		/// is always shown.
		/// </summary>
		public bool OpenDataPage(enDataPageType dataPageType, bool canClose)
		{
			UIGame7DataBase tmpPage = null;
			if (CurShowingPage != null)
			{
				// Closing first means the toggle branch below leaves the page hidden without a
				// second Close.
				CurShowingPage.Close();
			}
			switch (dataPageType)
			{
				case enDataPageType.Payout:
					{
						tmpPage = mDataPayout;
						break;
					}
				case enDataPageType.Statistic:
					{
						tmpPage = mDataStatistic;
						break;
					}
				case enDataPageType.History:
					{
						tmpPage = mDataHistory;
						break;
					}
				case enDataPageType.Limit:
					{
						tmpPage = mDataLimit;
						break;
					}
			}
			if (canClose)
			{
				// CurShowingPage still holds the page from before this call, which is what makes
				// the toggle test work.
				if (CurShowingPage != tmpPage)
				{
					CurShowingPage = tmpPage;
				}
				else
				{
					CurShowingPage = null;
					return false;
				}
			}
			else
			{
				CurShowingPage = tmpPage;
			}
			CurShowingPage.Show();
			return true;
		}

		public void ClearHistoryData()
		{
			mDataHistory.ClearData();
		}

		/// <summary>
		/// Only the history page is cleared here.
		/// </summary>
		public void ClearData()
		{
			mDataHistory.ClearData();
		}

		/// <summary>
		/// These are private, but they can be called on the page fields because those are instances
		/// of this class; a page counts as shown when its GameObject is active.
		/// </summary>
		private void Show()
		{
			gameObject.SetActive(true);
		}

		public bool CurIsStatisticPageOpen()
		{
			return CurShowingPage == mDataStatistic;
		}

		public bool CurIsHistoryPageOpen()
		{
			return CurShowingPage == mDataHistory;
		}

		/// <summary>
		/// This has the same logic as OpenDataPage, and SpecialOpen and OpenPageIfNone both go
		/// through it.
		/// </summary>
		public bool ShowDataPage(enDataPageType dataPageType, bool canClose)
		{
			UIGame7DataBase tmpPage = null;
			if (CurShowingPage != null)
			{
				CurShowingPage.Close();
			}
			switch (dataPageType)
			{
				case enDataPageType.Payout:
					{
						tmpPage = mDataPayout;
						break;
					}
				case enDataPageType.Statistic:
					{
						tmpPage = mDataStatistic;
						break;
					}
				case enDataPageType.History:
					{
						tmpPage = mDataHistory;
						break;
					}
				case enDataPageType.Limit:
					{
						tmpPage = mDataLimit;
						break;
					}
			}
			if (canClose)
			{
				if (CurShowingPage != tmpPage)
				{
					CurShowingPage = tmpPage;
				}
				else
				{
					CurShowingPage = null;
					return false;
				}
			}
			else
			{
				CurShowingPage = tmpPage;
			}
			CurShowingPage.Show();
			return true;
		}

		/// <summary>
		/// Payout is shown only when no page is tracked and the root's scene status is
		/// STATUS_START; otherwise nothing happens.
		/// </summary>
		public void ShowDefaultPage()
		{
			if (CurShowingPage == null && UIGame7Root.Instance.GetCurScenceStatus() == GameScence.STATUS_START)
			{
				CurShowingPage = mDataPayout;
				CurShowingPage.Show();
			}
		}

		public void OpenDefaultPage()
		{
			if (CurShowingPage == null && UIGame7Root.Instance.GetCurScenceStatus() == GameScence.STATUS_START)
			{
				CurShowingPage = mDataPayout;
				CurShowingPage.Show();
			}
		}

		/// <summary>
		/// The page opens without toggling and true is returned only when nothing is shown;
		/// otherwise the current page stays and false is returned.
		/// </summary>
		public bool SpecialOpen(enDataPageType dataPageType)
		{
			if (CurShowingPage == null)
			{
				ShowDataPage(dataPageType, false);
				return true;
			}
			return false;
		}

		/// <summary>
		/// The first UIGame7DataPayout found in child order becomes the payout page and the second
		/// becomes the limit page. The hierarchy therefore needs at least two of them, or the index
		/// throws.
		/// </summary>
		public void MyStart()
		{
			mDataPayout = GetComponentInChildren<UIGame7DataPayout>();
			mDataStatistic = GetComponentInChildren<UIGame7DataStatistic>();
			mDataHistory = GetComponentInChildren<UIGame7DataHistory>();
			mDataLimit = GetComponentsInChildren<UIGame7DataPayout>()[1];
			mDataStatistic.Init();
			mDataPayout.Close();
			mDataStatistic.Close();
			mDataHistory.Close();
			mDataLimit.Close();
		}

		/// <summary>
		/// Clearing the tracked page lets the next open skip the Close call and lets
		/// ShowDefaultPage show payout again.
		/// </summary>
		public void ResetAllPages()
		{
			CurShowingPage = null;
			mDataHistory.Close();
			mDataStatistic.Close();
			mDataPayout.Close();
			mDataLimit.Close();
		}

		public void CloseAllPage()
		{
			CurShowingPage = null;
			mDataHistory.Close();
			mDataStatistic.Close();
			mDataPayout.Close();
			mDataLimit.Close();
		}

		private void Close()
		{
			gameObject.SetActive(false);
		}

		private UIGame7DataPayout mDataPayout;
		private UIGame7DataStatistic mDataStatistic;
		private UIGame7DataHistory mDataHistory;
		private UIGame7DataPayout mDataLimit;
		/// <summary>
		/// Holds the shown page or null; the open and show methods set it, and the toggle, reset
		/// and close-all methods clear it.
		/// </summary>
		private UIGame7DataBase CurShowingPage;

		/// <summary>
		/// Same setup as MyStart, and it must run before any open, show or set call.
		/// </summary>
		public void InitPages()
		{
			mDataPayout = GetComponentInChildren<UIGame7DataPayout>();
			mDataStatistic = GetComponentInChildren<UIGame7DataStatistic>();
			mDataHistory = GetComponentInChildren<UIGame7DataHistory>();
			mDataLimit = GetComponentsInChildren<UIGame7DataPayout>()[1];
			mDataStatistic.Init();
			mDataPayout.Close();
			mDataStatistic.Close();
			mDataHistory.Close();
			mDataLimit.Close();
		}

		public bool OpenPageIfNone(enDataPageType dataPageType)
		{
			if (CurShowingPage == null)
			{
				ShowDataPage(dataPageType, false);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Releases the page references when this component is destroyed.
		/// </summary>
		private void OnDestroy()
		{
			mDataPayout = null;
			mDataStatistic = null;
			mDataHistory = null;
			mDataLimit = null;
			CurShowingPage = null;
		}

		public void SetPageData(enDataPageType dataPageType, object data)
		{
			switch (dataPageType)
			{
				case enDataPageType.Payout:
					{
						mDataPayout.SetData(data);
						break;
					}
				case enDataPageType.Statistic:
					{
						mDataStatistic.SetData(data);
						break;
					}
				case enDataPageType.History:
					{
						mDataHistory.SetData(data);
						break;
					}
				case enDataPageType.Limit:
					{
						mDataLimit.SetData(data);
						break;
					}
			}
		}
	}
}
