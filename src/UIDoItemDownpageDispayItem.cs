/*
 * Copies text from source labels into display labels 0.1 seconds after being enabled, leaving
 * unused display labels hidden. When the page script copies an item, it calls SetDisplay at once,
 * before Start runs. SetDisplay marks the copy as in-page and resets its transform, so Start keeps
 * its first child visible; items without that call have the child hidden.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// UIDoItemDownpageDispayItem.
/// </summary>
public class UIDoItemDownpageDispayItem : MonoBehaviour
{
    [Header("Data From")]
    [SerializeField]
    Text[] m_TxtFrom;
    [Header("Data Show")]
    [SerializeField]
    Text[] m_TxtShow;


    /// <summary>
    /// Not serialized, so a fresh copy starts false until SetDisplay sets it.
    /// </summary>
    private bool _isInPage;

    /// <summary>
    /// Helper class to store data of type of enumerator.
    /// </summary>
	public struct DataOfEnumerator
    {
        /// <summary>
        /// Data of Text componetns.
        /// .
        /// </summary>
        public string[] DataOfText;
    }

    private void OnEnable()
    {
        // The 0.1-second delay lets the source labels settle before they are read.
        Invoke("UpdateDataDisplay", 0.1f);
    }

    private void Start()
    {
        if (!_isInPage)
        {
            transform.GetChild(0).gameObject.SetActive(false);
        }
    }

    private void UpdateDataDisplay()
    {
        DataOfEnumerator cur = getCurData();

        SetData(cur.DataOfText);
    }

    /// <param name="arg"></param>
    private void SetData(string[] arg)
    {
        // Shows the smaller of the two counts: with 3 source values and 5 display labels, labels 0
        // to 2 get text and 3 and 4 are hidden.
        int txtCount = (arg.Length < m_TxtShow.Length) ? arg.Length : m_TxtShow.Length;
        // 设置属于这条数据的内容.
        for (int j = 0; j < txtCount; j++)
        {
            m_TxtShow[j].text = arg[j];
            m_TxtShow[j].gameObject.SetActive(true);
        }
        // 剩下的内容关闭(有时候右边看到的页面和游戏内的有区别).
        for (int j = txtCount; j < m_TxtShow.Length; j++)
        {
            m_TxtShow[j].gameObject.SetActive(false);
        }
    }

    internal void SetDisplay()
    {
        _isInPage = true;
        (transform as RectTransform).anchoredPosition3D = Vector3.zero;
        transform.localRotation = Quaternion.identity;
        transform.localScale = Vector3.one;
        transform.GetChild(0).gameObject.SetActive(true);
    }

    internal GameObject GetObj()
    {
        return transform.gameObject;
    }
    /// <returns></returns>
	private DataOfEnumerator getCurData()
    {
        DataOfEnumerator cur = new DataOfEnumerator
        {
            DataOfText = getCurDataCollection()
        };

        return cur;
    }
    private string[] getCurDataCollection()
    {
        string[] curData = new string[m_TxtFrom.Length];
        for (int j = 0; j < m_TxtFrom.Length; j++)
        {
            // A disabled or inactive source label becomes an empty string, but its display label
            // is still shown with that empty text.
            curData[j] = m_TxtFrom[j].enabled && m_TxtFrom[j].gameObject.activeSelf ? m_TxtFrom[j].text : string.Empty;
        }
        return curData;
    }
    internal GameObject GetObj1()
    {
        return transform.gameObject;
    }
    internal void SetDisplay1()
    {
        _isInPage = true;
        (transform as RectTransform).anchoredPosition3D = Vector3.zero;
        transform.localRotation = Quaternion.identity;
        transform.localScale = Vector3.one;
        transform.GetChild(0).gameObject.SetActive(true);
    }
}
