// Stand-in for the Unity engine's Matrix4x4 (the engine is not rebuilt): the affine transforms that
// Transform hands out (TRS, inverse, mapping points and vectors).
using System;

namespace UnityEngine
{
	/// <summary>
	/// Affine matrices only: TRS puts the rotated, scaled axes in the columns and the position in
	/// the last column, which MultiplyPoint3x4 adds and MultiplyVector leaves out.
	/// </summary>
	[Serializable]
	public struct Matrix4x4
	{
		public float m00, m01, m02, m03, m10, m11, m12, m13, m20, m21, m22, m23, m30, m31, m32, m33;

		public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s)
		{
			Vector3 r = q * new Vector3(s.x, 0f, 0f), u = q * new Vector3(0f, s.y, 0f), f = q * new Vector3(0f, 0f, s.z);
			return new Matrix4x4
			{
				m00 = r.x, m01 = u.x, m02 = f.x, m03 = pos.x,
				m10 = r.y, m11 = u.y, m12 = f.y, m13 = pos.y,
				m20 = r.z, m21 = u.z, m22 = f.z, m23 = pos.z,
				m33 = 1f
			};
		}

		// Inverse of an affine matrix (bottom row 0, 0, 0, 1).
		public Matrix4x4 inverse
		{
			get
			{
				float c00 = m11 * m22 - m12 * m21, c01 = m02 * m21 - m01 * m22, c02 = m01 * m12 - m02 * m11;
				float c10 = m12 * m20 - m10 * m22, c11 = m00 * m22 - m02 * m20, c12 = m02 * m10 - m00 * m12;
				float c20 = m10 * m21 - m11 * m20, c21 = m01 * m20 - m00 * m21, c22 = m00 * m11 - m01 * m10;
				float det = m00 * c00 + m01 * c10 + m02 * c20;
				if (Math.Abs(det) < 1e-12f) return new Matrix4x4();
				float k = 1f / det;
				var r = new Matrix4x4
				{
					m00 = c00 * k, m01 = c01 * k, m02 = c02 * k,
					m10 = c10 * k, m11 = c11 * k, m12 = c12 * k,
					m20 = c20 * k, m21 = c21 * k, m22 = c22 * k,
					m33 = 1f
				};
				Vector3 t = -r.MultiplyVector(new Vector3(m03, m13, m23));
				r.m03 = t.x; r.m13 = t.y; r.m23 = t.z;
				return r;
			}
		}

		public Vector3 MultiplyVector(Vector3 v) => new Vector3(
			m00 * v.x + m01 * v.y + m02 * v.z, m10 * v.x + m11 * v.y + m12 * v.z, m20 * v.x + m21 * v.y + m22 * v.z);
		public Vector3 MultiplyPoint3x4(Vector3 p) => MultiplyVector(p) + new Vector3(m03, m13, m23);
	}
}
