// Part of the stand-in for the NGUI UI plug-in: grid, table and wrap-content layouts of child objects.
using System.Collections.Generic;
using UnityEngine;

/// <summary>Lays out its active children in cells of a fixed size, maxPerLine to a line (0: one line).</summary>
public class UIGrid : MonoBehaviour
{
	public enum Arrangement { Horizontal, Vertical }

	public Arrangement arrangement = Arrangement.Horizontal;
	public int maxPerLine = 0;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool hideInactive = true;
	protected bool mReposition = false;

	/// <summary>Asks for a Reposition at the next Update.</summary>
	public bool repositionNow { set { if (value) { mReposition = true; enabled = true; } } }

	/// <summary>The children that take part in the layout, in hierarchy order.</summary>
	public List<Transform> GetChildList()
	{
		List<Transform> list = new List<Transform>();
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform t = transform.GetChild(i);
			if (!hideInactive || t.gameObject.activeSelf) list.Add(t);
		}
		return list;
	}

	public Transform GetChild(int index)
	{
		List<Transform> list = GetChildList();
		return index < list.Count ? list[index] : null;
	}

	protected virtual void Start() { Reposition(); }
	protected virtual void Update() { if (mReposition) Reposition(); }

	/// <summary>Places each child in its cell: the first at the origin, then along the line and down (or across) by lines.</summary>
	public virtual void Reposition()
	{
		mReposition = false;
		int x = 0, y = 0;
		foreach (Transform t in GetChildList())
		{
			float z = t.localPosition.z;
			t.localPosition = arrangement == Arrangement.Horizontal
				? new Vector3(cellWidth * x, cellHeight * -y, z)
				: new Vector3(cellWidth * y, cellHeight * -x, z);
			if (++x >= maxPerLine && maxPerLine > 0) { x = 0; ++y; }
		}
	}
}

/// <summary>Lays out its active children by their own widget bounds, in rows of the given number of columns (0: one row).</summary>
public class UITable : MonoBehaviour
{
	public int columns = 0;
	public Vector2 padding = Vector2.zero;
	public bool hideInactive = true;
	protected bool mReposition = false;

	public bool repositionNow { set { if (value) { mReposition = true; enabled = true; } } }

	public List<Transform> GetChildList()
	{
		List<Transform> list = new List<Transform>();
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform t = transform.GetChild(i);
			if (!hideInactive || t.gameObject.activeSelf) list.Add(t);
		}
		return list;
	}

	protected virtual void Start() { Reposition(); }
	protected virtual void LateUpdate() { if (mReposition) Reposition(); }

	/// <summary>Columns as wide as their widest child, rows as tall as their tallest, top-left first, going down.</summary>
	public virtual void Reposition()
	{
		mReposition = false;
		List<Transform> list = GetChildList();
		int cols = columns > 0 ? columns : Mathf.Max(1, list.Count);
		int rows = (list.Count + cols - 1) / cols;
		Bounds[] b = new Bounds[list.Count];
		float[] colW = new float[cols], rowH = new float[rows];
		for (int i = 0; i < list.Count; i++)
		{
			b[i] = NGUIMath.CalculateRelativeWidgetBounds(list[i]);
			colW[i % cols] = Mathf.Max(colW[i % cols], b[i].size.x);
			rowH[i / cols] = Mathf.Max(rowH[i / cols], b[i].size.y);
		}
		float y = 0f;
		for (int r = 0; r < rows; r++)
		{
			float x = 0f;
			for (int c = 0; c < cols && r * cols + c < list.Count; c++)
			{
				int i = r * cols + c;
				Vector3 p = list[i].localPosition;
				list[i].localPosition = new Vector3(x + padding.x - b[i].min.x, -y - padding.y - b[i].max.y, p.z);
				x += colW[c] + padding.x * 2f;
			}
			y += rowH[r] + padding.y * 2f;
		}
	}
}

/// <summary>Recycles its children as the panel scrolls: each is placed at its slot and reported through onInitializeItem.</summary>
public class UIWrapContent : MonoBehaviour
{
	public delegate void OnInitializeItem(GameObject go, int wrapIndex, int realIndex);

	public int itemSize = 100;
	public bool cullContent = true;
	public int minIndex = 0;
	public int maxIndex = 0;
	public OnInitializeItem onInitializeItem;
	protected UIPanel mPanel;
	protected UIScrollView mScroll;
	protected bool mHorizontal = false;
	protected List<Transform> mChildren = new List<Transform>();

	protected virtual void Start()
	{
		SortBasedOnScrollMovement();
		WrapContent();
	}

	protected virtual void LateUpdate() { if (mChildren.Count > 0) WrapContent(); }

	bool CacheScrollView()
	{
		mPanel = NGUITools.FindInParents<UIPanel>(gameObject);
		mScroll = mPanel != null ? mPanel.GetComponent<UIScrollView>() : null;
		if (mScroll == null) return false;
		mHorizontal = mScroll.movement == UIScrollView.Movement.Horizontal;
		return true;
	}

	/// <summary>Takes the active children in name order and puts them in slots 0, 1, 2, ...</summary>
	public void SortBasedOnScrollMovement()
	{
		CacheScrollView();
		mChildren.Clear();
		for (int i = 0; i < transform.childCount; i++) mChildren.Add(transform.GetChild(i));
		mChildren.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
		for (int i = 0; i < mChildren.Count; i++)
		{
			Transform t = mChildren[i];
			t.localPosition = mHorizontal ? new Vector3(i * itemSize, 0f, 0f) : new Vector3(0f, -i * itemSize, 0f);
			UpdateItem(t, i);
		}
	}

	/// <summary>Moves children that left the panel's view to the other end, within minIndex..maxIndex.</summary>
	public void WrapContent()
	{
		if (mPanel == null || mChildren.Count == 0) return;
		float extents = itemSize * mChildren.Count * 0.5f;
		Vector4 clip = mPanel.finalClipRegion;
		Vector3 center = transform.InverseTransformPoint(mPanel.transform.TransformPoint(new Vector3(clip.x, clip.y, 0f)));
		for (int i = 0; i < mChildren.Count; i++)
		{
			Transform t = mChildren[i];
			Vector3 p = t.localPosition;
			float d = mHorizontal ? p.x - center.x : p.y - center.y;
			float shift = d < -extents ? extents * 2f : d > extents ? -extents * 2f : 0f;
			if (shift == 0f) continue;
			Vector3 np = mHorizontal ? new Vector3(p.x + shift, p.y, p.z) : new Vector3(p.x, p.y + shift, p.z);
			int real = Mathf.RoundToInt((mHorizontal ? np.x : np.y) / itemSize);
			if (minIndex == maxIndex || (minIndex <= real && real <= maxIndex))
			{
				t.localPosition = np;
				UpdateItem(t, i);
			}
		}
	}

	protected virtual void UpdateItem(Transform item, int index)
	{
		if (onInitializeItem == null) return;
		int real = Mathf.RoundToInt((mHorizontal ? item.localPosition.x : item.localPosition.y) / itemSize);
		onInitializeItem(item.gameObject, index, real);
	}
}
