/*
 * Moves a fish model around the tank. Every three seconds SetTargetPos moves a separate target
 * object to a random point in a box; each frame the fish turns slowly toward that point and swims
 * forward at one unit per second. MakeAquaFish loads the model as a child and places the fish.
 */
using UnityEngine;

public class AquariumFish : MonoBehaviour    
{
	//Fish가 향할 목표
	public Transform target;
	/// <summary>
	/// Seconds since the target last moved; SetTargetPos resets it.
	/// </summary>
	float totalTime;
	
	void Start()
	{
		Init();
		SetTargetPos();
	}
	
	void Update()
	{
		float dt = Time.deltaTime;
		totalTime += dt;
		//3초마다 목표를 새롭게 위치시킴.
		if (totalTime >= 3)
		{
			SetTargetPos();
		}
		Vector3 v3Dir = target.position - transform.position;
		Quaternion rot = Quaternion.LookRotation(v3Dir);
		target.rotation = rot;
		// The turn factor dt*0.2 is small, so the fish curves toward the target instead of
		// snapping to face it. Translate then moves it along its own forward axis.
		transform.rotation = Quaternion.Slerp(transform.rotation, target.rotation, dt * 0.2f);
		transform.Translate(Vector3.forward * dt);
	}
	
	// 목표위치를 설정해줌.
	void SetTargetPos()
	{
		if (target == null)
		{
			// The target is created lazily with no parent, so it lives in world space and has to
			// be destroyed separately in RemoveFish.
			target = new GameObject().transform;
			target.name = gameObject.name + "_target";
		}
		target.position = GetPos();
		totalTime = 0;
	}

	Vector3 GetPos()
	{
		// Random point in the world-space box x ±2.2, y ±4.8, z ±4.
		Vector3 pos = new Vector3()
		{
			x = Random.Range(-2.2f, 2.2f),
			y = Random.Range(-4.8f, 4.8f),
			z = Random.Range(-4f, 4f),
		};
		return pos;
	}
	
	void Init()
	{
		transform.position = GetPos();
		transform.rotation = Random.rotation;
	}


	public void MakeAquaFish(int fishID)
	{
		RawFishData fishData = GlobalData.Instance().GetFishLoadPathFromID(fishID);
		loadFish(fishData);
		
		// Start, which Unity runs later before the first Update, calls Init and SetTargetPos
		// again, so the starting point is drawn twice.
		Init();
		SetTargetPos();
	}   

	public void loadFish( RawFishData fishData )
	{
		Transform mFish =  AssetBundleMgr.LoadABPrefab("Assets/AB_Prefab/Fish_prefab/", fishData.prefabPath).transform;
		mFish.GetChild(0).gameObject.GetComponent<Rigidbody>().useGravity = false;
		mFish.parent = transform;
		mFish.localPosition = Vector3.zero;
		mFish.localEulerAngles = new Vector3(0,270,0);

		Vector3 tempScale = fishData.fishAlbumScale;

		mFish.localScale = tempScale;
		mFish.gameObject.GetComponent<FishMaterial>().SetMatrialType(0);
		// The recursive layer copy makes the model render on this object's layer.
		NGUITools.SetLayer(mFish.gameObject, gameObject.layer);
		mFish.gameObject.SetActive(true);
	}
	
	
	public void RemoveFish()
	{
		if (target != null)
		{
			DestroyImmediate(target.gameObject);
			DestroyImmediate(gameObject);
		}
	}
}
