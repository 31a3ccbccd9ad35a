// Stand-in for Vectrosity's VectorLine (nothing is rendered here): it keeps its points, color and width and draws nothing.
using UnityEngine;

public enum LineType { Continuous, Discrete }

public class VectorLine
{
	static Camera camera3D;

	public string name;
	public Vector3[] points3;
	public Color color;
	public float lineWidth;
	public LineType lineType;
	public GameObject vectorObject;

	public VectorLine(string name, Vector3[] points, Color color, Material material, float width, LineType lineType)
	{
		this.name = name;
		points3 = points;
		this.color = color;
		lineWidth = width;
		this.lineType = lineType;
		vectorObject = new GameObject(name);
	}

	public static void SetCamera3D(Camera camera) { camera3D = camera; }

	/// <summary>Fills the line's points with a Catmull-Rom curve through splinePoints, in the given number of segments.</summary>
	public void MakeSpline(Vector3[] splinePoints, int segments, bool loop)
	{
		int count = splinePoints.Length;
		int sections = loop ? count : count - 1;
		for (int i = 0; i <= segments && i < points3.Length; i++)
		{
			float t = sections * (float)i / segments;
			int s = Mathf.Min((int)t, sections - 1);
			t -= s;
			Vector3 p0 = splinePoints[Point(s - 1, count, loop)];
			Vector3 p1 = splinePoints[Point(s, count, loop)];
			Vector3 p2 = splinePoints[Point(s + 1, count, loop)];
			Vector3 p3 = splinePoints[Point(s + 2, count, loop)];
			float t2 = t * t, t3 = t2 * t;
			points3[i] = 0.5f * ((2f * p1) + (p2 - p0) * t + (2f * p0 - 5f * p1 + 4f * p2 - p3) * t2 + (3f * p1 - p0 - 3f * p2 + p3) * t3);
		}
	}

	static int Point(int i, int count, bool loop)
	{
		if (loop)
			return ((i % count) + count) % count;
		return Mathf.Clamp(i, 0, count - 1);
	}

	/// <summary>Rendering is not done here.</summary>
	public void Draw3D() { }
}
