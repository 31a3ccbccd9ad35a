// Stand-in for NGUI's layout parts (UIGrid, UIScrollView, SpringPanel, UIWrapContent): they place and move transforms over the simulated time, nothing is drawn or clipped.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public enum Arrangement { Horizontal, Vertical }

	public Arrangement arrangement = Arrangement.Horizontal;
	public int maxPerLine = 0;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool sorted = false;
	public bool hideInactive = true;
	public bool repositionNow = false;

	protected void Start() { Reposition(); }

	protected void Update()
	{
		if (repositionNow) { repositionNow = false; Reposition(); }
	}

	// Lays the (active) children out in cells from the top left, maxPerLine to a row or column.
	public void Reposition()
	{
		List<Transform> list = new List<Transform>();
		for (int i = 0; i < transform.childCount; ++i)
		{
			Transform t = transform.GetChild(i);
			if (!hideInactive || t.gameObject.activeSelf) list.Add(t);
		}
		if (sorted) list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));

		int x = 0, y = 0;
		foreach (Transform t in list)
		{
			float z = t.localPosition.z;
			t.localPosition = arrangement == Arrangement.Horizontal
				? new Vector3(cellWidth * x, -cellHeight * y, z)
				: new Vector3(cellWidth * y, -cellHeight * x, z);
			if (++x >= maxPerLine && maxPerLine > 0) { x = 0; ++y; }
		}
	}
}

public class UIScrollView : MonoBehaviour
{
	public enum Movement { Horizontal, Vertical, Unrestricted }

	public delegate void OnDragNotification();

	public Movement movement = Movement.Horizontal;
	public OnDragNotification onDragFinished;	// called when a drag of the view lets go

	public UIPanel panel { get { return GetComponent<UIPanel>(); } }

	// The rectangle of the widgets under the view, in the view's own space.
	public Bounds bounds
	{
		get
		{
			bool any = false;
			Bounds b = new Bounds(Vector3.zero, Vector3.zero);
			foreach (UIWidget w in GetComponentsInChildren<UIWidget>())
			{
				Vector2 po = w.pivotOffset;
				Vector3 min = new Vector3(-po.x * w.width, -po.y * w.height, 0f);
				Vector3 max = min + new Vector3(w.width, w.height, 0f);
				Vector3 a = transform.InverseTransformPoint(w.transform.TransformPoint(min));
				Vector3 c = transform.InverseTransformPoint(w.transform.TransformPoint(max));
				if (!any) { b = new Bounds(a, Vector3.zero); any = true; } else b.Encapsulate(a);
				b.Encapsulate(c);
			}
			return b;
		}
	}

	public void ResetPosition() { SetDragAmount(0f, 0f, false); }

	// A press stops a spring that is moving the view; letting go ends the drag.
	public void Press(bool pressed)
	{
		SpringPanel sp = GetComponent<SpringPanel>();
		if (pressed && sp != null) sp.enabled = false;
		if (!pressed && onDragFinished != null) onDragFinished();
	}

	// A drag: moves the view by that much, keeping the panel's clip over the same place.
	public void MoveRelative(Vector3 relative)
	{
		transform.localPosition += relative;
		UIPanel p = panel;
		if (p != null) p.clipOffset = new Vector2(p.clipOffset.x - relative.x, p.clipOffset.y - relative.y);
	}

	// Scrolls so that 0 shows the content's left/top edge and 1 its right/bottom edge.
	public void SetDragAmount(float x, float y, bool updateScrollbars)
	{
		UIPanel p = panel;
		Bounds b = bounds;
		if (p == null || b.min.x == b.max.x || b.min.y == b.max.y) return;

		Vector4 clip = p.baseClipRegion;
		clip.x += p.clipOffset.x;
		clip.y += p.clipOffset.y;
		float hx = clip.z * 0.5f, hy = clip.w * 0.5f;
		float ox = Mathf.Lerp(b.min.x + hx, b.max.x - hx, x);
		float oy = Mathf.Lerp(b.max.y - hy, b.min.y + hy, y);
		bool h = movement != Movement.Vertical, v = movement != Movement.Horizontal;

		if (!updateScrollbars)
		{
			Vector3 pos = transform.localPosition;
			if (h) pos.x += clip.x - ox;
			if (v) pos.y += clip.y - oy;
			transform.localPosition = pos;
		}
		if (h) clip.x = ox;
		if (v) clip.y = oy;
		p.clipOffset = new Vector2(clip.x - p.baseClipRegion.x, clip.y - p.baseClipRegion.y);
	}
}

public class SpringPanel : MonoBehaviour
{
	public delegate void OnFinished();

	public Vector3 target = Vector3.zero;
	public float strength = 10f;
	public OnFinished onFinished;

	// Moves the local position towards the target (a spring of the given strength), keeping the panel's clip in place.
	protected void Update()
	{
		float delta = Mathf.Min(Time.unscaledDeltaTime, 1f);
		Vector3 before = transform.localPosition;
		float factor = 1f - Mathf.Pow(1f - Mathf.Clamp01(0.001f * strength), delta * 1000f);
		Vector3 after = before + (target - before) * factor;
		bool done = (after - target).sqrMagnitude < 0.01f;
		if (done) after = target;
		transform.localPosition = after;

		UIPanel p = GetComponent<UIPanel>();
		if (p != null) p.clipOffset = new Vector2(p.clipOffset.x - (after.x - before.x), p.clipOffset.y - (after.y - before.y));

		if (done)
		{
			enabled = false;
			if (onFinished != null) onFinished();
		}
	}

	public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPanel sp = go.GetComponent<SpringPanel>();
		if (sp == null) sp = go.AddComponent<SpringPanel>();
		sp.target = pos;
		sp.strength = strength;
		sp.onFinished = null;
		sp.enabled = true;
		return sp;
	}
}

public class UIWrapContent : MonoBehaviour
{
}
