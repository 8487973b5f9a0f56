/*
 * Fills the history page with one row per HistoryData record, building each row twice from
 * separate prefabs into a horizontal and a vertical list. SetData appends a row, or first clears
 * both lists when isAdd is false, and ClearData empties them. Each row stores its room id as its
 * object name. Clicking a row reads the period, the type and that name back from the row to
 * request details through UIGame7Root.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Game7
{
	public class UIGame7DataHistory : UIGame7DataBase
	{
		private readonly string STR_FORMAT_WIN = "{WIN}";

		private readonly string STR_FORMAT_NUM = "{NUM}";

		[SerializeField]
		private GameObject mContentH;

		[SerializeField]
		private GameObject mContentV;

		[SerializeField]
		private GameObject mItemPrefabH;

		[SerializeField]
		private GameObject mItemPrefabV;

		private void Start()
		{
		}

		private void HandleWinLoseClick(GameObject itemgo)
		{
			try
			{
				int result = 0;
				// Nothing is sent unless both the period text and the row name parse as integers.
				if (int.TryParse(itemgo.transform.Find("text_periode").GetComponent<Text>().text, out result))
				{
					string text = itemgo.transform.Find("text_type").GetComponent<Text>().text;
					int result2 = 0;
					if (int.TryParse(itemgo.transform.name, out result2))
					{
						UIGame7Root.Instance.SendHistoryDetail(result, text, result2);
					}
				}
			}
			catch (System.Exception ex)
			{
				Debug.LogError("win lose click error " + ex.Message);
			}
		}

		public void ClearData()
		{
			ClearAllChild();
		}

		private void OnEnable()
		{
			mContentH.transform.localPosition = Vector2.zero;
			mContentV.transform.localPosition = Vector2.zero;
		}

		private void WriteData(GameObject _content, GameObject _item, HistoryData his)
		{
			// Records without a period add no row, though SetData may already have cleared the
			// lists.
			if (string.IsNullOrEmpty(his.periode))
			{
				return;
			}
			try
			{
				GameObject item = Object.Instantiate(_item, _content.transform);
				item.SetActive(value: true);
				// Text indices follow the prefab's child order: game, period, type, amount,
				// balance.
				item.GetComponentsInChildren<Text>()[0].text = his.game;
				item.GetComponentsInChildren<Text>()[1].text = his.periode;
				item.GetComponentsInChildren<Text>()[2].text = his.type;
				item.GetComponentsInChildren<Text>()[3].text = TextUtility.FormatNumber(his.amount);
				item.GetComponentsInChildren<Text>()[4].text = TextUtility.FormatNumber(his.balance);
				UIHelper.FitFontSize(item.GetComponentsInChildren<Text>()[3], 18);
				UIHelper.FitFontSize(item.GetComponentsInChildren<Text>()[4], 18);
				// The room id is kept in the name so HandleWinLoseClick can parse it back.
				item.name = his.roomId.ToString();
				// The ScrollRect sits two levels above the content, and a value of 1 scrolls it to
				// the top.
				_content.transform.parent.parent.GetComponent<ScrollRect>().verticalNormalizedPosition = 1f;
				item.GetComponent<Button>().onClick.AddListener(delegate
				{
					HandleWinLoseClick(item.gameObject);
				});
				UIGame7Root.Instance.AddXiahuaxian(item.GetComponentsInChildren<Text>()[2]);
			}
			catch (System.Exception ex)
			{
				Debug.LogError("history write data error" + ex.Message);
			}
		}

		public void SetData(object o)
		{
			HistoryData historyData = (HistoryData)o;
			if (!historyData.isAdd)
			{
				ClearAllChild();
			}
			WriteData(mContentH, mItemPrefabH, historyData);
			WriteData(mContentV, mItemPrefabV, historyData);
		}

		private void OnDestroy()
		{
			mContentH = null;
			mContentV = null;
			mItemPrefabH = null;
			mItemPrefabV = null;
		}

		private void ClearAllChild()
		{
			// Destroy takes effect after the current frame, so childCount stays fixed and every
			// index stays valid during the loop.
			for (int i = 0; i < mContentH.transform.childCount; i++)
			{
				Object.Destroy(mContentH.transform.GetChild(i).gameObject);
			}
			for (int j = 0; j < mContentV.transform.childCount; j++)
			{
				Object.Destroy(mContentV.transform.GetChild(j).gameObject);
			}
		}
	}
}
