/*
 * Feeds touches and mouse input to TouchManager frame by frame and records what a registered
 * receiver gets in each phase.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class TouchTests : GameTest
{
	class Receiver : TouchObject
	{
		public List<string> got = new List<string>();
		public void TouchBegin(Touch touch) { got.Add("Begin " + touch.fingerId + " " + touch.position); }
		public void TouchMoved(Touch touch) { got.Add("Moved " + touch.fingerId); }
		public void TouchEnded(Touch touch) { got.Add("Ended " + touch.fingerId); }
	}

	[Fact]
	public void TouchesReachARegisteredObjectOnceByPhase()
	{
		var r = new Receiver();
		TouchManager.AddObject(r, "test");
		// Registering the same object twice must not double its events.
		TouchManager.AddObject(r, "test");
		Input.SetTouch(1, new Vector2(100, 200), TouchPhase.Began);
		// The first frame gives Began; the second, with the touch still down, gives Moved.
		EngineHost.RunFrames(2);
		Input.SetTouch(1, new Vector2(100, 200), TouchPhase.Ended);
		EngineHost.RunFrame();
		Assert.Equal(new[] { "Begin 1 " + new Vector2(100, 200), "Moved 1", "Ended 1" }, r.got);
	}

	[Fact]
	public void MouseActsAsFingerZeroWithoutTouches()
	{
		var r = new Receiver();
		TouchManager.AddObject(r);
		// With no touches, a held left button acts as finger 0.
		Input.SetMouse(new Vector3(50, 60, 0), 0, true);
		EngineHost.RunFrames(2);
		Input.SetMouse(new Vector3(50, 60, 0), 0, false);
		EngineHost.RunFrame();
		Assert.Equal(new[] { "Begin 0 " + new Vector2(50, 60), "Moved 0", "Ended 0" }, r.got);
	}

	[Fact]
	public void DeletedObjectGetsNoTouches()
	{
		var r = new Receiver();
		var other = new Receiver();
		TouchManager.AddObject(r);
		TouchManager.AddObject(other);
		TouchManager.DeleteObject(r);
		Input.SetTouch(0, Vector2.zero, TouchPhase.Began);
		EngineHost.RunFrame();
		Assert.Empty(r.got);
		// Only the Began event of the one frame reaches the remaining object.
		Assert.Single(other.got);
	}
}
