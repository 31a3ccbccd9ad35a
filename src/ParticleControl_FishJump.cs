/*
 * Shows this object at a point and hides it again 2 seconds later; a new Show restarts the timer.
 */
using UnityEngine;

public class ParticleControl_FishJump : MonoBehaviour
{
	bool m_bIsPlaying = false;
	float m_iPlayingTime = 0.0f;

	// Update is called once per frame
	void Update ()
	{
		if(m_bIsPlaying == false)
			return;

		m_iPlayingTime += Time.deltaTime;
		if(m_iPlayingTime >= 2.0f)
			Hide();
	}
	
	public void Show(Vector3 pos)
	{
		transform.position = pos;
		
		gameObject.SetActive(true);
		m_bIsPlaying = true;
		m_iPlayingTime = 0.0f;
	}
	
	public void Hide()
	{
		m_bIsPlaying = false;
		
		gameObject.SetActive(false);
	}
}
