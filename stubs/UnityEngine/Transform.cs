// Stand-in for the Unity engine's Transform (the engine is not rebuilt): the object tree and local/world placement.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum Space { World = 0, Self = 1 }

	public class Transform : Component, IEnumerable
	{
		internal Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		Vector3 localPos = Vector3.zero;
		Quaternion localRot = Quaternion.identity;
		Vector3 localScl = Vector3.one;

		// ---- tree ----
		public Transform parent { get { return parentTransform; } set { SetParent(value, true); } }
		public void SetParent(Transform p) { SetParent(p, true); }
		public void SetParent(Transform p, bool worldPositionStays)
		{
			if ((object)p == parentTransform) return;
			// Parenting to itself or to a descendant is ignored silently here, where Unity logs an
			// error.
			for (Transform t = p; t != null; t = t.parentTransform) if (t == this) return;
			Vector3 wp = position; Quaternion wr = rotation; Vector3 ws = lossyScale;
			bool wasActive = owner.activeInHierarchy;
			if (parentTransform != null)
			{
				parentTransform.children.Remove(this);
				owner.sceneHandle = parentTransform.root.gameObject.sceneHandle;
			}
			parentTransform = p;
			if (p != null) { p.children.Add(this); owner.sceneHandle = p.gameObject.sceneHandle; }
			if (worldPositionStays)
			{
				position = wp; rotation = wr;
				Vector3 ps = p != null ? p.lossyScale : Vector3.one;
				localScl = new Vector3(Div(ws.x, ps.x), Div(ws.y, ps.y), Div(ws.z, ps.z));
			}
			if (wasActive != owner.activeInHierarchy) Engine.PropagateActive(owner, !wasActive);
			// Only the child gets a message here, where Unity also sends
			// OnTransformChildrenChanged to the old and new parents.
			Engine.SendTo(owner, "OnTransformParentChanged", null);
		}
		public Transform root { get { Transform t = this; while (t.parentTransform != null) t = t.parentTransform; return t; } }
		public int childCount { get { return children.Count; } }
		/// <summary>
		/// On a placeholder object a missing index is filled with blank children named Child0,
		/// Child1 and so on up to it, where Unity throws for an index out of range.
		/// </summary>
		public Transform GetChild(int index)
		{
			while (owner.placeholderDepth > 0 && index >= children.Count) BlankChild("Child" + children.Count);
			return children[index];
		}
		/// <summary>A blank placeholder holds the child the code asks of it, as the absent scene or asset would have.</summary>
		Transform BlankChild(string name)
		{
			var go = new GameObject(name) { placeholderDepth = owner.placeholderDepth, isAsset = owner.isAsset, sceneHandle = owner.sceneHandle };
			go.transform.SetParent(this, false);
			return go.transform;
		}
		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				if (part.Length == 0) continue;
				Transform next = null;
				foreach (Transform c in t.children) if (c.owner.name == part && !c.destroyed) { next = c; break; }
				// A placeholder makes a blank child for a name it lacks instead of returning null,
				// where Unity returns null for a child that is not found.
				if (next == null && t.owner.placeholderDepth == 0) return null;
				t = next ?? t.BlankChild(part);
			}
			return t;
		}
		public Transform FindChild(string name) { return Find(name); }
		public bool IsChildOf(Transform p) { for (Transform t = this; t != null; t = t.parentTransform) if (t == p) return true; return false; }
		public void DetachChildren() { foreach (Transform c in children.ToArray()) c.SetParent(null); }
		public void SetAsFirstSibling() { SetSiblingIndex(0); }
		public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }
		public void SetSiblingIndex(int index)
		{
			// A root object keeps its place here and GetSiblingIndex gives 0 for it, where Unity
			// also orders roots among the scene's root objects.
			if (parentTransform == null) return;
			List<Transform> list = parentTransform.children;
			list.Remove(this);
			list.Insert(Math.Max(0, Math.Min(index, list.Count)), this);
		}
		public int GetSiblingIndex() { return parentTransform == null ? 0 : parentTransform.children.IndexOf(this); }
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

		// ---- placement ----
		public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
		public Quaternion localRotation { get { return localRot; } set { localRot = value; } }
		public Vector3 localScale { get { return localScl; } set { localScl = value; } }
		public Vector3 localEulerAngles { get { return localRot.eulerAngles; } set { localRot = Quaternion.Euler(value); } }
		public Vector3 position
		{
			get { return parentTransform != null ? parentTransform.TransformPoint(localPos) : localPos; }
			set { localPos = parentTransform != null ? parentTransform.InverseTransformPoint(value) : value; }
		}
		public Quaternion rotation
		{
			get { return parentTransform != null ? parentTransform.rotation * localRot : localRot; }
			set { localRot = parentTransform != null ? Quaternion.Inverse(parentTransform.rotation) * value : value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 lossyScale { get { return parentTransform != null ? Vector3.Scale(parentTransform.lossyScale, localScl) : localScl; } }
		public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }
		/// <summary>
		/// Nothing here sets hasChanged, where Unity sets it to true whenever the transform
		/// changes.
		/// </summary>
		public bool hasChanged { get; set; }
		public Matrix4x4 localToWorldMatrix { get { return Matrix4x4.TRS(position, rotation, lossyScale); } }
		public Matrix4x4 worldToLocalMatrix { get { return localToWorldMatrix.inverse; } }

		static float Div(float a, float b) { return b == 0f ? 0f : a / b; }

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 v = localPos + localRot * Vector3.Scale(localScl, p);
			return parentTransform != null ? parentTransform.TransformPoint(v) : v;
		}
		public Vector3 TransformPoint(float x, float y, float z) { return TransformPoint(new Vector3(x, y, z)); }
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 q = parentTransform != null ? parentTransform.InverseTransformPoint(p) : p;
			Vector3 v = Quaternion.Inverse(localRot) * (q - localPos);
			return new Vector3(Div(v.x, localScl.x), Div(v.y, localScl.y), Div(v.z, localScl.z));
		}
		public Vector3 InverseTransformPoint(float x, float y, float z) { return InverseTransformPoint(new Vector3(x, y, z)); }
		public Vector3 TransformDirection(Vector3 d) { return rotation * d; }
		public Vector3 InverseTransformDirection(Vector3 d) { return Quaternion.Inverse(rotation) * d; }
		public Vector3 TransformVector(Vector3 v) { return TransformPoint(v) - TransformPoint(Vector3.zero); }
		public Vector3 InverseTransformVector(Vector3 v) { return InverseTransformPoint(v) - InverseTransformPoint(Vector3.zero); }

		public void Translate(Vector3 translation) { Translate(translation, Space.Self); }
		public void Translate(Vector3 translation, Space relativeTo)
		{
			position = position + (relativeTo == Space.Self ? TransformDirection(translation) : translation);
		}
		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z), Space.Self); }
		public void Translate(float x, float y, float z, Space relativeTo) { Translate(new Vector3(x, y, z), relativeTo); }
		public void Translate(Vector3 translation, Transform relativeTo)
		{
			position = position + (relativeTo != null ? relativeTo.TransformDirection(translation) : translation);
		}

		public void Rotate(Vector3 eulers) { Rotate(eulers, Space.Self); }
		public void Rotate(Vector3 eulers, Space relativeTo)
		{
			Quaternion q = Quaternion.Euler(eulers);
			if (relativeTo == Space.Self) localRot = localRot * q;
			else rotation = q * rotation;
		}
		public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z), Space.Self); }
		public void Rotate(float x, float y, float z, Space relativeTo) { Rotate(new Vector3(x, y, z), relativeTo); }
		public void Rotate(Vector3 axis, float angle) { Rotate(axis, angle, Space.Self); }
		public void Rotate(Vector3 axis, float angle, Space relativeTo)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			if (relativeTo == Space.Self) localRot = localRot * q;
			else rotation = q * rotation;
		}
		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}

		public void LookAt(Transform target) { LookAt(target.position, Vector3.up); }
		public void LookAt(Transform target, Vector3 worldUp) { LookAt(target.position, worldUp); }
		public void LookAt(Vector3 worldPosition) { LookAt(worldPosition, Vector3.up); }
		public void LookAt(Vector3 worldPosition, Vector3 worldUp)
		{
			Vector3 d = worldPosition - position;
			if (d != Vector3.zero) rotation = Quaternion.LookRotation(d, worldUp);
		}
	}
}
