// Stand-in for the NGUI recycling-list add-on UIDraggablePanel2: a scroll view that makes one row per item from its template and hands each row to the caller as a UIListItem.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIDraggablePanel2 : UIScrollView
{
	public GameObject TemplatePrefab;
	public float CellSize = 100f;

	List<UIListItem> mItems = new List<UIListItem>();

	// Makes count rows under the panel (down the list, or across for a horizontal view) and calls back with each row and its index.
	public void Init(int count, Action<UIListItem, int> callback)
	{
		RemoveAll();
		for (int i = 0; i < count; ++i)
		{
			GameObject row = NGUITools.AddChild(gameObject, TemplatePrefab);
			if (row.GetComponent<cUIScrollListBase>() == null) row.AddComponent<cUIScrollListBase>();
			row.transform.localPosition = movement == Movement.Horizontal ? new Vector3(CellSize * i, 0f, 0f) : new Vector3(0f, -CellSize * i, 0f);

			UIListItem item = new UIListItem();
			item.Target = row;
			if (mItems.Count > 0) { item.Prev = mItems[mItems.Count - 1]; item.Prev.Next = item; }
			mItems.Add(item);
			item.SetIndex(i);
			if (callback != null) callback(item, i);
		}
	}

	public void RemoveAll()
	{
		foreach (UIListItem item in mItems) NGUITools.Destroy(item.Target);
		mItems.Clear();
	}
}
