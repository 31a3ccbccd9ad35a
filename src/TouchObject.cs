using UnityEngine;

/// <summary>
/// Receives the touches TouchManager hands out each frame, by phase.
/// </summary>
public interface TouchObject
{
	void TouchBegin(Touch touch);
	void TouchMoved(Touch touch);
	void TouchEnded(Touch touch);
}
