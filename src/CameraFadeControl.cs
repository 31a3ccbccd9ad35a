/*
 * Animates the attached Camera's field of view in a straight line from a start value to an end
 * value over a given time, clamping at the end value and then stopping.
 */
using UnityEngine;

public class CameraFadeControl : MonoBehaviour
{
	private float m_fEndValue;
	private float m_fChangeValuePerSecond;
	private float m_fDuration;

	private bool m_bisPlayingZoom;

	// Use this for initialization
	void Start ()
	{
		m_bisPlayingZoom = false;
	}

	// Update is called once per frame
	void Update ()
	{
		if (m_bisPlayingZoom == true)
		{
			float deltaTime = Time.deltaTime;
			float fieldOfView = gameObject.GetComponent<Camera>().fieldOfView + m_fChangeValuePerSecond * deltaTime;
			if (m_fChangeValuePerSecond < 0 && fieldOfView < m_fEndValue)
			{
				fieldOfView = m_fEndValue;
				m_bisPlayingZoom = false;
			}
			else if (m_fChangeValuePerSecond > 0 && fieldOfView > m_fEndValue)
			{
				fieldOfView = m_fEndValue;
				m_bisPlayingZoom = false;
			}
			
			gameObject.GetComponent<Camera>().fieldOfView = fieldOfView;
		}
	}
	
	/// <summary>
	/// Example: start 60, end 30, duration 2 gives a rate of -15 per second. Update adds rate ×
	/// deltaTime each frame until the value passes 30, then sets it to exactly 30 and stops.
	/// </summary>
	public void StartZoom(float startValue, float endValue, float duration)
	{
		m_fEndValue = endValue;
		m_fChangeValuePerSecond = (endValue - startValue) / duration;
		gameObject.GetComponent<Camera>().fieldOfView = startValue;
		m_bisPlayingZoom = true;
	}
}
