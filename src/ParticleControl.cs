/*
 * Spawns one particle object from a prefab, keeps it at the pos transform and runs a timed on/off
 * cycle on a flag. Show creates or replays the object and starts the active phase, and Hide ends
 * it. Update moves the object to pos and flips the flag according to lifeTime and timeRepeat.
 */
using UnityEngine;

public class ParticleControl : MonoBehaviour {

	public Transform pos;
	
	public GameObject particlePrefab;

	public float lifeTime;

	public float timeRepeat;

	private GameObject particleObject = null;

	private float startTime = 0f;
	
	public bool legacy = true;

	private bool particleEnd = true;

	/// <summary>
	/// True only after the object was destroyed while the flag still marked it active.
	/// </summary>
	public bool IsEnded {
		get {
			return !particleEnd && particleObject == null;
		}
	}

	void Awake()
	{
		if(null == pos)
			pos = transform;

		if(!legacy)
			Show();
	}
	
	void Update ()
	{
		if(particleObject && pos)
		{
			Vector3 p = pos.position;
			particleObject.transform.position = p;
			
			// With lifeTime 2 and timeRepeat 3, a Show at time 0 ends the phase just after 2
			// seconds and restarts it just after 5; a zero value disables that step.
			if(!particleEnd)
			{
				if(lifeTime > 0f)
				{
					if(Time.time - startTime > lifeTime)
					{
						startTime = Time.time;
						particleEnd = true;
					}
				}
			}

			if(particleEnd)
			{
				if(timeRepeat > 0f)
				{
					if(Time.time - startTime > timeRepeat)
					{
						startTime = Time.time;
						particleEnd = false;
					}
				}
			}
		}
	}
	
	public void Show()
	{
		if(null == particleObject)
		{
			particleObject = (GameObject)Instantiate(particlePrefab);
		}
		else
		{
			if(legacy)
			{
				
			}
			else
			{
				particleObject.GetComponent<ParticleSystem>().Play();
			}
		}

		Vector3 p = pos.position;
		particleObject.transform.position = p;
		particleObject.transform.parent = pos;
		
		particleObject.transform.localRotation = Quaternion.identity;

		startTime = Time.time;
		particleEnd = false;
		
		if( particlePrefab.name.Equals("particle-H_") )
			Fish_Preview.Instance().ShowOnBattleFishOrItem();

	}
	
	public	void Hide()
	{
		if(null == particleObject)
		{
			particleEnd = true;
			return;
		}
		
		if(legacy)
		{
			
		}
		else
		{
			particleObject.GetComponent<ParticleSystem>().Stop();
		}
		
		particleEnd = true;
	}
	
	public void ShowChild(int index)
	{
	}
	
	public void HideChild(int index)
	{
	}
	
	public void DestroyParticle()
	{
		Destroy(particleObject);
		particleObject = null;
	}
	
	public void particleScale(float size)
	{
	}

	public void ShowByJump(bool bShow)
	{
		if(particleObject != null)
			particleObject.SetActive(bShow);
	}
}
