/*
 * Builds a vertical list by cloning a template item under a content panel, stacking the clones
 * downward one slot apart and resizing the panel to fit them. Adding appends a clone at the
 * bottom, and removing destroys one and slides every later clone up by one slot, so listItem order
 * matches on-screen order.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ListView : MonoBehaviour
{
	public int numItem;
	public GameObject item;
	public GameObject content;
	public List<GameObject> listItem;
	float itemHeight;
	float itemWidth;
	
	// Use this for initialization
	void Awake ()
	{
		listItem = new List<GameObject>();
		// Slot size is the template's rect plus a 10-unit gap; for example, a 90-high item gives
		// 100 per slot.
		itemHeight = item.GetComponent<RectTransform>().rect.height + 10;
		itemWidth = item.GetComponent<RectTransform>().rect.width + 10;

		for (int i = 0; i < numItem; i++)
		{
			Debug.Log("aaaa");
			GameObject newItem = Instantiate(item, new Vector3(0,
				- itemHeight / 2 - itemHeight *listItem.Count , 0), Quaternion.Euler(0,0,0));
			newItem.transform.SetParent(content.transform,false);
			listItem.Add(newItem);
		}

		// The top-centre pivot and anchors make the panel grow downward from its top edge as its
		// sizeDelta height increases.
		content.GetComponent<RectTransform>().pivot = new Vector2(0.5f, 1);
		content.GetComponent<RectTransform>().anchorMin = new Vector2(0.5f, 1);
		content.GetComponent<RectTransform>().anchorMax = new Vector2(0.5f, 1);
		// Panel height is slot size times item count, so five items at 100 each give a 500-high
		// panel.
		content.GetComponent<RectTransform>().sizeDelta = new Vector2(itemWidth, itemHeight * listItem.Count);
	}

	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.A))
		{
			AddItem();
		}
		if (Input.GetKeyDown(KeyCode.R) && listItem.Count > 2)
		{
			RemoveItemIndex(2);
		}
	}

	public GameObject AddItem()
	{
		GameObject newItem = Instantiate(item, new Vector3(0,
			- itemHeight / 2 - itemHeight * listItem.Count, 0), Quaternion.Euler(0,0,0));
		newItem.transform.SetParent(content.transform,false);
		listItem.Add(newItem);

		content.GetComponent<RectTransform>().sizeDelta = new Vector2(itemWidth, itemHeight * listItem.Count);
		return newItem;
	}

	public void RemoveItem(GameObject _item)
	{
		int pos = listItem.IndexOf(_item);
		// Starting at the removed item's index, each item moves up one slot; the removed item
		// moves too but is destroyed right after.
		for (int i = pos; i < listItem.Count; i++)
		{
			var itemRect = listItem[i].GetComponent<RectTransform>();
			itemRect.anchoredPosition = new Vector2(itemRect.anchoredPosition.x, itemRect.anchoredPosition.y + itemHeight);
		}
		Destroy(_item);
		listItem.Remove(_item);
		content.GetComponent<RectTransform>().sizeDelta = new Vector2(itemWidth, itemHeight * listItem.Count);
	}
	public void RemoveItemIndex(int _pos)
	{
		for (int i = _pos; i < listItem.Count; i++)
		{
			var itemRect = listItem[i].GetComponent<RectTransform>();
			itemRect.anchoredPosition = new Vector2(itemRect.anchoredPosition.x, itemRect.anchoredPosition.y + itemHeight);
		}
		Destroy(listItem[_pos]);
		listItem.RemoveAt(_pos);
		content.GetComponent<RectTransform>().sizeDelta = new Vector2(itemWidth, itemHeight * listItem.Count);
	}
}
