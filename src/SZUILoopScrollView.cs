/*
 * Turns the children of an NGUI grid into an endless loop. Each late update, when only one end
 * item is visible, the item at the far end is moved one cell beyond the visible end and the list
 * is reordered. SVItemMoved is raised first so a listener can refill the moved item. Child order,
 * names and cell spacing are captured at startup.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(UIGrid))]
public class SZUILoopScrollView : MonoBehaviour
{
	/// <summary>
	/// Kept in on-screen order; index 0 is the first cell.
	/// </summary>
	private List<UIWidget> itemList = new List<UIWidget> ();
	/// <summary>
	/// Holds cell width and height, then 1 or 0 flags for horizontal and vertical arrangement that
	/// pick the axis of the move.
	/// </summary>
	private Vector4 posParam;
	private Transform cachedTransform;
	public string perfix = string.Empty;
	
	public event System.Action<int, GameObject> SVItemMoved;

	void Awake ()
	{
		cachedTransform = transform;
		UIGrid grid = GetComponent<UIGrid> ();
		float x = grid.cellWidth;
		float y  = grid.cellHeight;
		posParam = new Vector4 (x, y, grid.arrangement == UIGrid.Arrangement.Horizontal ? 1 : 0, grid.arrangement == UIGrid.Arrangement.Vertical ? 1 : 0);
	}

	void Start ()
	{
		for (int i = 0; i < cachedTransform.childCount; i++) {
			Transform child = cachedTransform.GetChild (i);
			UIWidget widget = child.GetComponent<UIWidget> ();
			// Names children in order, so with perfix "Item" the third becomes "Item_002"; each
			// child needs a UIWidget.
			widget.name = string.Format ("{0}_{1:D3}", perfix, itemList.Count);
			itemList.Add (widget);
		}
	}

	void LateUpdate ()
	{
		// Fewer than two items leaves nothing to rotate.
		if (itemList.Count > 1) {
			int index = -1;
			int newIndex = -1;
			int dir = 0;
			bool first = itemList [0].isVisible;
			bool end = itemList [itemList.Count - 1].isVisible;
			
			// When both ends are visible everything fits, and when both are hidden the view is
			// mid-list; neither case needs a move.
			if (first == end) {
				return;
			}

			// When the first item is visible, the last one moves in front of it (dir 1); when the
			// last is visible, the first moves behind it (dir -1).
			if (first) {
				index = itemList.Count - 1;
				newIndex = 0;
				dir = 1;
			} else if (end) {
				index = 0;
				newIndex = itemList.Count - 1;
				dir = -1;
			}

			if (index != -1) {
				UIWidget item = itemList [index];
				// Vertical with a cellHeight of 100 and dir 1 gives (0, 100, 0), one cell above
				// the first item. Horizontal with dir 1 gives minus cellWidth on x, one cell to
				// its left.
				Vector3 pos = new Vector3 (-dir * posParam.x * posParam.z, dir * posParam.y * posParam.w, 0);
	
				if (SVItemMoved != null) {
					// This fires before the move, passing the direction and the item about to be
					// placed.
					SVItemMoved (dir, item.gameObject);
				}
				item.cachedTransform.localPosition = itemList [newIndex].cachedTransform.localPosition + pos;
				// Removal before insertion keeps indices valid, since index and newIndex are the
				// two ends of the list.
				itemList.RemoveAt (index);
				itemList.Insert (newIndex, item);
			}
		}
	}
}
