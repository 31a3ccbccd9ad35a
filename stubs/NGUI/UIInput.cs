// Stand-in for NGUI's value widgets (UIInput, UIProgressBar, UISlider, UIToggle): they keep their value and run onChange when it changes.
using System.Collections.Generic;
using UnityEngine;

public class UIInput : MonoBehaviour
{
	public static UIInput current;

	public UILabel label;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	string mValue = "";

	public string value
	{
		get { return mValue; }
		set
		{
			if (mValue == (value ?? "")) return;
			mValue = value ?? "";
			if (label != null) label.text = mValue;
			UIInput before = current;
			current = this;
			EventDelegate.Execute(onChange);
			current = before;
		}
	}
}

public class UIProgressBar : MonoBehaviour
{
	public static UIProgressBar current;

	public List<EventDelegate> onChange = new List<EventDelegate>();
	protected float mValue = 1f;

	public float value
	{
		get { return mValue; }
		set
		{
			float v = Mathf.Clamp01(value);
			if (mValue == v) return;
			mValue = v;
			UIProgressBar before = current;
			current = this;
			EventDelegate.Execute(onChange);
			current = before;
		}
	}
}

public class UISlider : UIProgressBar
{
}

public class UIToggle : MonoBehaviour
{
	public static UIToggle current;

	public List<EventDelegate> onChange = new List<EventDelegate>();
	bool mIsActive = true;

	public bool value
	{
		get { return mIsActive; }
		// No toggle groups here, unlike NGUI, where switching one toggle on switches off the
		// others of its group.
		set
		{
			if (mIsActive == value) return;
			mIsActive = value;
			UIToggle before = current;
			current = this;
			EventDelegate.Execute(onChange);
			current = before;
		}
	}

	protected void OnClick() { if (enabled) value = !value; }
}
