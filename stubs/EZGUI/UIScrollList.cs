// Stand-in for the UI plug-in's UIScrollList (with the project's Invalid and ItemVisibleChanged) and
// UIListItemContainer. Items sit one under another, itemSpacing apart, below the list's origin; a
// window viewLength long (0: the whole list) shows part of them, and ScrollPosition (0 to 1) says
// how far the window has moved from the first item to the last.
using System.Collections.Generic;
using UnityEngine;

public class UIScrollList : MonoBehaviour, IUIObject
{
	public float itemSpacing = 1;
	public float viewLength;
	List<IUIListObject> items = new List<IUIListObject>();
	List<IUIListObject> inView = new List<IUIListObject>();
	float scroll;

	public event delegate_ItemVisibleChange ItemVisibleChanged;

	public float ScrollPosition
	{
		get { return scroll; }
	}

	/// <summary>The item is the list-item component the object carries.</summary>
	public void AddItem(GameObject itemGO)
	{
		AddItem(itemGO.GetComponent<UIListItemContainer>());
	}

	public void AddItem(IUIListObject item)
	{
		item.transform.parent = transform;
		items.Add(item);
		Layout();
	}

	/// <summary>Empties the list; with destroy, the items' objects are destroyed too.</summary>
	public void ClearList(bool destroy)
	{
		foreach (IUIListObject item in items)
		{
			if (destroy)
			{
				Destroy(item.gameObject);
			}
		}
		items.Clear();
		inView.Clear();
	}

	/// <summary>Lays the items out again, scrolled to the position (clamped to 0..1).</summary>
	public void Invalid(float scrollPosition)
	{
		scroll = Mathf.Clamp01(scrollPosition);
		Layout();
	}

	/// <summary>Places the items; each one that comes into or leaves the window is announced.</summary>
	void Layout()
	{
		float hidden = viewLength > 0 ? Mathf.Max(0, items.Count * itemSpacing - viewLength) : 0;
		float offset = scroll * hidden;
		for (int i = 0; i < items.Count; i++)
		{
			float y = i * itemSpacing - offset;
			items[i].transform.localPosition = new Vector3(0, -y, 0);
			bool shown = viewLength <= 0 || (y + itemSpacing > 0 && y < viewLength);
			if (shown != inView.Contains(items[i]))
			{
				if (shown)
				{
					inView.Add(items[i]);
				}
				else
				{
					inView.Remove(items[i]);
				}
				if (ItemVisibleChanged != null)
				{
					ItemVisibleChanged(items[i]);
				}
			}
		}
	}
}

/// <summary>A list item made of several controls: it keeps the objects it holds.</summary>
public class UIListItemContainer : MonoBehaviour, IUIListObject
{
	internal List<GameObject> children = new List<GameObject>();

	public void AddChild(GameObject go)
	{
		if (!children.Contains(go))
		{
			children.Add(go);
		}
	}

	/// <summary>Collects again the objects below this one, as they are now.</summary>
	public void ScanChildren()
	{
		children.Clear();
		foreach (Transform t in GetComponentsInChildren<Transform>(true))
		{
			if (t != transform)
			{
				children.Add(t.gameObject);
			}
		}
	}
}
