using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Hands each frame's touches to the registered TouchObjects as TouchBegin, TouchMoved and
/// TouchEnded. Without touches the mouse acts as finger 0.
/// </summary>
public class TouchManager : MonoBehaviour
{
	/// <summary>
	/// Height of the UI in virtual units; TouchPoint scales screen pixels to it.
	/// </summary>
	public const float UI_HEIGHT = 720f;

	private List<TouchObject> touchObjects = new List<TouchObject>();
	private Vector2 lastMousePos;

	private static TouchManager inst = null;
	static TouchManager Instance()
	{
		if (inst == null)
		{
			GameObject go = new GameObject("TouchManager");
			DontDestroyOnLoad(go);
			inst = go.AddComponent<TouchManager>();
		}
		return inst;
	}

	/// <summary>
	/// The tag names the caller for logs only. An object is registered once.
	/// </summary>
	public static void AddObject(TouchObject obj, string tag = "")
	{
		TouchManager mgr = Instance();
		if (!mgr.touchObjects.Contains(obj))
			mgr.touchObjects.Add(obj);
	}

	public static void DeleteObject(TouchObject obj, string tag = "")
	{
		if (inst != null)
			inst.touchObjects.Remove(obj);
	}

	/// <summary>
	/// Turns a screen position in pixels into UI units; bCenter puts the origin at the screen
	/// centre, as the UI root does.
	/// </summary>
	public static void TouchPoint(ref float x, ref float y, bool bCenter)
	{
		float scale = UI_HEIGHT / Screen.height;
		if (bCenter)
		{
			x -= Screen.width * 0.5f;
			y -= Screen.height * 0.5f;
		}
		x *= scale;
		y *= scale;
	}

	void Update()
	{
		if (touchObjects.Count == 0)
			return;

		if (Input.touchCount > 0)
		{
			Touch[] touches = Input.touches;
			for (int i = 0; i < touches.Length; i++)
				SendTouch(touches[i]);
		}
		else if (Input.GetMouseButtonDown(0) || Input.GetMouseButton(0) || Input.GetMouseButtonUp(0))
		{
			Touch touch = new Touch();
			touch.fingerId = 0;
			touch.position = Input.mousePosition;
			if (Input.GetMouseButtonDown(0))
			{
				touch.phase = TouchPhase.Began;
				lastMousePos = touch.position;
			}
			else if (Input.GetMouseButtonUp(0))
				touch.phase = TouchPhase.Ended;
			else
				touch.phase = TouchPhase.Moved;
			touch.deltaPosition = touch.position - lastMousePos;
			lastMousePos = touch.position;
			SendTouch(touch);
		}
	}

	// A copy is walked, since a receiver may add or delete objects while handling the touch.
	void SendTouch(Touch touch)
	{
		TouchObject[] objs = touchObjects.ToArray();
		for (int i = 0; i < objs.Length; i++)
		{
			switch (touch.phase)
			{
			case TouchPhase.Began:
				objs[i].TouchBegin(touch);
				break;
			case TouchPhase.Moved:
			case TouchPhase.Stationary:
				objs[i].TouchMoved(touch);
				break;
			case TouchPhase.Ended:
			case TouchPhase.Canceled:
				objs[i].TouchEnded(touch);
				break;
			}
		}
	}
}
