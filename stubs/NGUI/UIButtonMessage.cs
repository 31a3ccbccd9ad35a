// Stand-in for NGUI's button parts (UIButtonMessage, UIButtonColor, UIPlayTween): a click sends its message or plays its tweens, nothing is drawn.
using UnityEngine;
using AnimationOrTween;

public class UIButtonMessage : MonoBehaviour
{
	public enum Trigger { OnClick, OnMouseOver, OnMouseOut, OnPress, OnRelease, OnDoubleClick }

	public GameObject target;
	public string functionName;
	public Trigger trigger = Trigger.OnClick;
	public bool includeChildren = false;

	protected void OnClick() { if (enabled && trigger == Trigger.OnClick) Send(); }

	// Sends functionName to the target (this object if none), with this button's GameObject.
	void Send()
	{
		if (string.IsNullOrEmpty(functionName)) return;
		if (target == null) target = gameObject;
		if (includeChildren)
		{
			foreach (Transform t in target.GetComponentsInChildren<Transform>())
				t.gameObject.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
		}
		else target.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
	}
}

public class UIButtonColor : MonoBehaviour
{
	public GameObject tweenTarget;

	// The colour of the target widget when the button is not hovered or pressed.
	public Color defaultColor
	{
		get { UIWidget w = Widget(); return w != null ? w.color : Color.white; }
		set { UIWidget w = Widget(); if (w != null) w.color = value; }
	}

	UIWidget Widget() { return (tweenTarget != null ? tweenTarget : gameObject).GetComponent<UIWidget>(); }
}

public class UIPlayTween : MonoBehaviour
{
	public GameObject tweenTarget;
	public int tweenGroup = 0;
	public Direction playDirection = Direction.Forward;
	public bool resetOnPlay = false;
	public bool includeChildren = false;

	// Plays the target's tweens of the group (forward, or reverse when forward is false; Toggle flips them).
	public void Play(bool forward)
	{
		GameObject go = tweenTarget != null ? tweenTarget : gameObject;
		if (!go.activeInHierarchy) return;
		UITweener[] tweens = includeChildren ? go.GetComponentsInChildren<UITweener>() : go.GetComponents<UITweener>();
		int dir = forward ? (int)playDirection : -(int)playDirection;
		foreach (UITweener tw in tweens)
		{
			if (tw.tweenGroup != tweenGroup) continue;
			if (dir == 0) { tw.Toggle(); continue; }
			if (resetOnPlay) tw.ResetToBeginning();
			tw.Play(dir > 0);
		}
	}
}
