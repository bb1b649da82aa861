/*
 * Shows history as rows in two lists, a horizontal and a vertical layout, each built from its own
 * prefab. SetData either adds rows or replaces them, depending on the record's isAdd flag.
 * WriteData fills each row's Text children by position and adds a click handler. A click reads
 * values back from named children and the row's name, then asks UIGame7Root for that entry's
 * detail.
 */
namespace Game7
{
	using System;
	using DG.Tweening;
	using UnityEngine;
	using UnityEngine.UI;

	public class UIGame7DataHistory : UIGame7DataBase
	{
		private readonly string STR_FORMAT_WIN = "{WIN}";
		private readonly string STR_FORMAT_NUM = "{NUM}";

		[SerializeField] private GameObject mContentH;
		[SerializeField] private GameObject mContentV;

		[SerializeField] private GameObject mItemPrefabH;
		[SerializeField] private GameObject mItemPrefabV;

		/// <summary>
		/// Destroy only takes effect at the end of the frame, so childCount does not shrink during
		/// these loops and the index reaches every child.
		/// </summary>
		private void ClearAllChild()
		{
			for (int i = 0; i < mContentH.transform.childCount; i++)
			{
				Destroy(mContentH.transform.GetChild(i).gameObject);
			}
			for (int j = 0; j < mContentV.transform.childCount; j++)
			{
				Destroy(mContentV.transform.GetChild(j).gameObject);
			}
		}

		public void ClearHistory()
		{
			ClearAllChild();
		}

		private void OnDestroy()
		{
			mContentH = null;
			mContentV = null;

			mItemPrefabH = null;
			mItemPrefabV = null;
		}
		
		private void WriteData(GameObject content, GameObject bgPrefab, HistoryData data)
		{
			// Records with an empty periode produce no row.
			if (!string.IsNullOrEmpty(data.periode))
			{
				try
				{
					var item = Instantiate(bgPrefab, content.transform);
					item.SetActive(true);
					// The Text children are taken in hierarchy order: 0 game, 1 periode, 2 type, 3
					// amount, 4 balance. If there are fewer than five, the exception is logged and
					// the row stays partly filled.
					item.GetComponentsInChildren<Text>()[0].text = data.game;
					item.GetComponentsInChildren<Text>()[1].text = data.periode;
					item.GetComponentsInChildren<Text>()[2].text = data.type;
					item.GetComponentsInChildren<Text>()[3].text = MoneyHelper.FormatMoney(data.amount);
					item.GetComponentsInChildren<Text>()[4].text = MoneyHelper.FormatMoney(data.balance);
					UIGame7Config.AutoFixTextSize(item.GetComponentsInChildren<Text>()[3], 18);
					UIGame7Config.AutoFixTextSize(item.GetComponentsInChildren<Text>()[4], 18);
					// The row's name carries roomId so that HandleWinLoseClick can parse it back.
					item.name = data.roomId.ToString();
					// Finds the ScrollRect two levels above the content; a value of 1 scrolls to
					// the top.
					content.transform.parent.parent.GetComponent<ScrollRect>().verticalNormalizedPosition = 1f;
					item.GetComponent<Button>().onClick.AddListener(() => { HandleWinLoseClick(item.gameObject); });
					UIGame7Root.Instance.AddXiahuaxian(item.GetComponentsInChildren<Text>()[2]);
				}
				catch (Exception ex)
				{
					Debug.LogError("history write data error" + ex.Message);
				}
			}
		}

		/// <summary>
		/// Sends only when text_periode parses as an int (passed as gameType) and the row name
		/// parses as roomId. For example, a row named "12" with periode "3" and type "A" sends (3,
		/// "A", 12).
		/// </summary>
		private void HandleWinLoseClick(GameObject item)
		{
			try
			{
				int gameType;
				if (int.TryParse(item.transform.Find("text_periode").GetComponent<Text>().text, out gameType))
				{
					string gameIssue = item.transform.Find("text_type").GetComponent<Text>().text;
					int roomId;
					if (!int.TryParse(item.transform.name, out roomId))
					{
						return;
					}
					UIGame7Root.Instance.SendHistoryDetail(gameType, gameIssue, roomId);
				}
			}
			catch (Exception ex)
			{
				Debug.LogError("win lose click error " + ex.Message);
			}
		}

		private void Start()
		{
		}

		public void ClearData()
		{
			ClearAllChild();
		}

		/// <summary>
		/// When isAdd is false, both lists are cleared and the record becomes their only row; when
		/// it is true, the record is appended. The same record goes into both layouts.
		/// </summary>
		public void SetData(object data)
		{
			HistoryData history = (HistoryData) data;
			if (!history.isAdd)
			{
				ClearAllChild();
			}
			WriteData(mContentH, mItemPrefabH, history);
			WriteData(mContentV, mItemPrefabV, history);
		}

		/// <summary>
		/// Runs every time the page is shown, so both lists start again from their origin.
		/// </summary>
		private void OnEnable()
		{
			mContentH.transform.localPosition = Vector2.zero;
			mContentV.transform.localPosition = Vector2.zero;
		}

		/// <summary>
		/// Same behaviour as SetData.
		/// </summary>
		public void SetHistoryData(object data)
		{
			HistoryData history = (HistoryData) data;
			if (!history.isAdd)
			{
				ClearAllChild();
			}
			WriteData(mContentH, mItemPrefabH, history);
			WriteData(mContentV, mItemPrefabV, history);
		}
	}
}
