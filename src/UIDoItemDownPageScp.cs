/*
 * Drives a single download-progress page loaded from a cached prefab through static calls that
 * load it lazily on first use. ShowDisplayObj finds whether the given item sits under a horizontal
 * or a vertical layout, copies it into the matching empty area and resets progress to zero.
 * ProgressValue then fills both sliders and labels. Destroy and Clear release the cached object
 * and reset the reference, so the next call loads it again.
 */
using System;
using UnityEngine;
using UnityEngine.UI;


///
/// UIDoItemDownPageScp
///
internal class UIDoItemDownPageScp : MonoBehaviour
{
	#region Variable
	/// <summary>
	/// The loaded page instance; null until CheckPtr finds it and again after Destroy or Clear.
	/// </summary>
	private static UIDoItemDownPageScp _ptr;
	private static string _path = "Prefabs/Special/UIDoItemDownPage";
	#endregion


	#region Interface
	internal static void ShowDisplayObj(GameObject display)
	{
		if (null == display)
		{	
			return;
		}
		if ( ! CheckPtr())
		{
			return;
		}

		_ptr.setSinglePage(display);
	}
	internal static void Destroy()
	{
		if(null != _ptr)
		{
			PrefabLoaderFactory.DestroyObjWithCached(_path);
			_ptr = null;
		}
	}
	internal static void ProgressValue(float value)
	{
		if ( ! CheckPtr())
		{
			return;
		}

		_ptr.setProgress(value);
	}
	#endregion


	#region Logic
	private void setProgress(float cur)
	{
		// Out-of-range input is clamped first: 1.3 shows as 100%, and 0.456 shows as "45%
		// loading..." because the cast truncates.
		cur = Mathf.Clamp01(cur);
		// Update Slider
		if (null != m_SliderH)
		{
			m_SliderH.value = cur;
		}
		if (null != m_SliderV)
		{
			m_SliderV.value = cur;
		}

		// Update Text
		string str = ((int)(cur * 100)).ToString() + "% loading...";
		if (null != m_ProcessTxtH)
		{
			m_ProcessTxtH.text = str;
		}
		if (null != m_ProcessTxtV)
		{
			m_ProcessTxtV.text = str;
		}
	}
	private void setSinglePage(GameObject display)
	{
		RectTransform mask = null;
		var state = getDisplayPosition (display);

		// getDisplayPosition only yields Horizontal or Vertical, so mask stays null only when the
		// matching area is not assigned.
		if (state == UIWhirlScp.Direction.Horizontal)
		{
			mask = m_DisareaTfH;
		}
		else if(state == UIWhirlScp.Direction.Vertical)
		{
			mask = m_DisareaTfV;
		}

		if (null == mask)
		{
			return;
		}
		// One item at a time: while an area already holds a copy, further calls leave the page
		// unchanged.
		if (mask.childCount > 0)
		{
			return;
		}

		GameObject target = null;
		try
		{
			// Instaniate and reset
			var item = display.GetComponentInChildren<UIDoItemDownpageDispayItem>();
			// A missing display item makes item null and throws here; the catch destroys any
			// partial copy and logs the error.
			target = Instantiate(item.GetObj(), mask);
			target.SetActive(true);
			UIDoItemDownpageDispayItem result = target.GetComponent<UIDoItemDownpageDispayItem>();
			result.SetDisplay();
			// Set progress to zero
			setProgress(0f);
		}
		// Deal with exception like null pointer exception.
		catch (Exception e)
		{
			if(target != null)
				Destroy(target);
			Debug.LogError("download page : " + e.Message);
		}
	}
	#endregion


	#region Inspector
	[SerializeField]
	RectTransform m_DisareaTfH;
	[SerializeField]
	Slider m_SliderH;
	[SerializeField]
	Text m_ProcessTxtH;
	[SerializeField]
	RectTransform m_DisareaTfV;
	[SerializeField]
	Slider m_SliderV;
	[SerializeField]
	Text m_ProcessTxtV;

	#endregion


	private UIWhirlScp.Direction getDisplayPosition(GameObject display)
	{
		var state = UIWhirlScp.Direction.Horizontal;
		Transform tf = display.transform.parent;
		int count = 0;
		int limit = 50;
		
		// Checks at most 50 ancestors, starting at the parent; the first name ending in "_h" or
		// "_v" decides. Example: a parent chain "Content" under "Panel_v" gives Vertical, and a
		// chain with neither suffix stays Horizontal.
		while(tf != null && count++ < limit) {
			if(tf.name.EndsWith("_h")) {
				state = UIWhirlScp.Direction.Horizontal;
				break;
			}else if(tf.name.EndsWith("_v")) {
				state = UIWhirlScp.Direction.Vertical;
				break;
			}
			tf = tf.parent;
		}

		return state;
	}

    internal static bool CheckPtr()
    {
        if (null == _ptr)
        {
            // Looks the page up through the prefab cache only while the reference is null; the
            // result is kept for later calls.
            GameObject obj = PrefabLoaderFactory.GetObjWithCached(_path, false);
            if (null != obj)
            {
                _ptr = obj.GetComponent<UIDoItemDownPageScp>();
            }
        }
        return (null != _ptr);
    }
    internal static bool CheckPtr1()
    {
        if (null == _ptr)
        {
            GameObject obj = PrefabLoaderFactory.GetObjWithCached(_path, false);
            if (null != obj)
            {
                _ptr = obj.GetComponent<UIDoItemDownPageScp>();
            }
        }
        return (null != _ptr);
    }
    internal static void ShowDisplayObj1(GameObject display)
    {
        if (null == display)
        {
            return;
        }
        if (!CheckPtr())
        {
            return;
        }

        _ptr.setSinglePage(display);
    }
    internal static void Clear()
    {
        if(null != _ptr)
        {
            PrefabLoaderFactory.DestroyObjWithCached(_path);
            _ptr = null;
        }
    }
    internal static void ProgressValue1(float cur)
    {
        if (!CheckPtr())
        {
            return;
        }

        _ptr.setProgress(cur);
    }
}
