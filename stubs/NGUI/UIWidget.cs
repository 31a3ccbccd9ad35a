// Stand-in for NGUI's widgets (UIRect, UIWidget, UILabel, UISprite, UITexture, UI2DSprite, UIAtlas, UIPanel, UIDrawCall): they keep their values, nothing is drawn.
using UnityEngine;

public class UIRect : MonoBehaviour
{
	public class AnchorPoint
	{
		public Transform target;
		public float relative = 0f;
		public int absolute = 0;
		public void Set(float relative, float absolute) { this.relative = relative; this.absolute = Mathf.FloorToInt(absolute + 0.5f); }
	}

	public AnchorPoint leftAnchor = new AnchorPoint();
	public AnchorPoint rightAnchor = new AnchorPoint();
	public AnchorPoint bottomAnchor = new AnchorPoint();
	public AnchorPoint topAnchor = new AnchorPoint();

	// The nearest rectangle (widget or panel) above this one.
	public UIRect parent { get { Transform p = transform.parent; return p != null ? p.GetComponentInParent<UIRect>() : null; } }

	protected float mAlpha = 1f;
	public virtual float alpha { get { return mAlpha; } set { mAlpha = value; } }
}

public class UIWidget : UIRect
{
	public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

	public Color color = Color.white;
	public Pivot pivot = Pivot.Center;
	public int depth = 0;
	public int width = 100;
	public int height = 100;

	public override float alpha { get { return color.a; } set { color.a = value; } }

	// Where the local position sits in the widget's rectangle: (0, 0) bottom left, (1, 1) top right.
	public Vector2 pivotOffset { get { int p = (int)pivot; return new Vector2((p % 3) * 0.5f, 1f - (p / 3) * 0.5f); } }

	public virtual void MarkAsChanged() { }
	public virtual void MakePixelPerfect() { }

	public void ResizeCollider()
	{
		BoxCollider box = GetComponent<BoxCollider>();
		if (box != null) box.size = new Vector3(width, height, box.size.z);
	}
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UIAtlas : MonoBehaviour
{
}

public class UISprite : UIWidget
{
	public string spriteName;
	public UIAtlas atlas;
	public float fillAmount = 1f;
}

public class UITexture : UIWidget
{
	public Texture mainTexture;

	public override void MakePixelPerfect()
	{
		if (mainTexture != null) { width = mainTexture.width; height = mainTexture.height; }
	}
}

public class UI2DSprite : UIWidget
{
}

public class UIPanel : UIRect
{
	public int depth = 0;
	public Vector4 baseClipRegion = Vector4.zero; // center x, y and size x, y
	public Vector2 clipOffset = Vector2.zero;
}

public static class UIDrawCall
{
	public static void ReleaseAll() { }
}
