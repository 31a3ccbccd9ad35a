using UnityEngine;

/// <summary>
/// Base of a screen controller: the UI object it drives, started and ended by the scene flow.
/// </summary>
public class UIControl : MonoBehaviour
{
	public GameObject uiObject;

	public virtual void StartUI()
	{
	}

	public virtual void EndUI()
	{
	}
}
