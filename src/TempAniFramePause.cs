using UnityEngine;

/// <summary>
/// Holds a rod display model still: its bend animation is stopped on one frame.
/// </summary>
public class TempAniFramePause : MonoBehaviour
{
	public string aniName = "battle_ani";
	public float pauseTime = 0f;

	void Start()
	{
		Animation ani = GetComponent<Animation>();
		if (ani == null)
			return;

		ani.Play(aniName);
		ani[aniName].speed = 0;
		ani[aniName].time = pauseTime;
		ani.Sample();
	}
}
