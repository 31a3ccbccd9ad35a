// Stand-in for NGUI's NGUITools: the object helpers the game calls (children, layers, destroy, sound volume).
using UnityEngine;

public static class NGUITools
{
	public static float soundVolume = 1f;

	public static bool GetActive(GameObject go) { return go != null && go.activeInHierarchy; }

	// Instantiates the prefab under the parent with an identity local transform and the parent's layer.
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = Object.Instantiate(prefab);
		if (go != null && parent != null)
		{
			Transform t = go.transform;
			t.parent = parent.transform;
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
			go.layer = parent.layer;
		}
		return go;
	}

	public static void SetLayer(GameObject go, int layer)
	{
		go.layer = layer;
		SetChildLayer(go.transform, layer);
	}

	public static void SetChildLayer(Transform t, int layer)
	{
		for (int i = 0; i < t.childCount; ++i) SetLayer(t.GetChild(i).gameObject, layer);
	}

	// Detaches the object first, so it is gone from its parent's children at once.
	public static void Destroy(Object obj)
	{
		if (obj == null) return;
		if (obj is Transform) obj = ((Transform)obj).gameObject;
		if (obj is GameObject) ((GameObject)obj).transform.parent = null;
		Object.Destroy(obj);
	}

	public static void DestroyImmediate(Object obj)
	{
		if (obj != null) Object.DestroyImmediate(obj);
	}

	public static void DestroyChildren(this Transform t)
	{
		while (t.childCount != 0) Destroy(t.GetChild(0).gameObject);
	}
}
