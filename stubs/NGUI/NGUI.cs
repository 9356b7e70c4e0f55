// Stand-in for the NGUI interface kit: the widgets, panel, grid, button and event listener that the
// game's scripts use. Nothing is drawn; widgets keep their text, sprite, colour and fill, the grid
// lays out its children, and the panel's clip region decides what is visible. NGUI delivers a click
// as the message OnClick and a press as OnPress(bool); the host sends those.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public int width = 100;
	public int height = 100;

	public Transform cachedTransform
	{
		get { return transform; }
	}

	/// <summary>
	/// Active, and inside the clip region of the panel above it (when that panel clips).
	/// </summary>
	public bool isVisible
	{
		get
		{
			if (!gameObject.activeInHierarchy) return false;
			Vector3 offset = Vector3.zero;
			for (Transform t = transform; t != null; t = t.parent)
			{
				UIPanel panel = t.GetComponent<UIPanel>();
				if (panel != null && t != transform) return panel.Contains(offset, width, height);
				offset = offset + t.localPosition;
			}
			return true;
		}
	}
}

public class UILabel : UIWidget
{
	public string text = string.Empty;
}

public class UISprite : UIWidget
{
	public string spriteName = string.Empty;
	public float fillAmount = 1;
}

public class UI2DSprite : UIWidget
{
	public Sprite sprite2D;
}

public class UIButton : MonoBehaviour
{
}

/// <summary>
/// A clip region of (centre x, centre y, width, height); a zero size clips nothing.
/// </summary>
public class UIPanel : MonoBehaviour
{
	public Vector4 baseClipRegion;
	public Vector2 clipOffset;

	internal bool Contains(Vector3 theLocal, int theWidth, int theHeight)
	{
		if (baseClipRegion.z <= 0 || baseClipRegion.w <= 0) return true;
		float cx = baseClipRegion.x + clipOffset.x, cy = baseClipRegion.y + clipOffset.y;
		return System.Math.Abs(theLocal.x - cx) < (baseClipRegion.z + theWidth) / 2
			&& System.Math.Abs(theLocal.y - cy) < (baseClipRegion.w + theHeight) / 2;
	}
}

/// <summary>
/// Reposition puts the active children one cell apart, left to right or top to bottom.
/// </summary>
public class UIGrid : MonoBehaviour
{
	public enum Arrangement
	{
		Horizontal,
		Vertical,
	}

	public Arrangement arrangement = Arrangement.Horizontal;
	public float cellWidth = 200;
	public float cellHeight = 200;

	public void Reposition()
	{
		int index = 0;
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform child = transform.GetChild(i);
			if (!child.gameObject.activeSelf) continue;
			child.localPosition = arrangement == Arrangement.Horizontal
				? new Vector3(index * cellWidth, 0, 0)
				: new Vector3(0, -index * cellHeight, 0);
			index++;
		}
	}
}

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject theGO);

	public VoidDelegate onClick;

	public static UIEventListener Get(GameObject theGO)
	{
		UIEventListener listener = theGO.GetComponent<UIEventListener>();
		return listener != null ? listener : theGO.AddComponent<UIEventListener>();
	}

	void OnClick()
	{
		if (onClick != null) onClick(gameObject);
	}
}
