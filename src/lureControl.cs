/*
 * Moves a lure body relative to the rod tip according to the game state held by StateManager. Cast
 * lets the LureShot animation carry the body with gravity off and its collider as a trigger.
 * FixedUpdate or a trigger hit then ends the shot and switches to state_Lure. In the idle, reward
 * and failed states FixedUpdate keeps the body within lineLength of rodEdge; in the catch and
 * result states it lifts the body step by step toward the rod. InitLurePosition records a
 * reference that SetLurePosition scales by the cast distance ratio.
 */
using UnityEngine;

public class lureControl : MonoBehaviour
{
	public Transform rodEdge;
	public float lineLength = 1.2f;
	public float catchLineLength;
	public Rigidbody dummyBody;
	public AnimationCurve distacneCurve;				//!< 캐스팅 거리에 따른 이동 커브(루어 시프팅 거리)
	UnityEngine.GameObject lureObject;
	Vector3 force = default(Vector3);
	float distance;
	float savedLength;
	int selectedLure;
	bool bShot = false;
	float shotTimer;
	bool bLureCollision = false;										//!< 시프팅/캐스팅 시 충돌 체크
	float fInitMagnitude;												//!< 루어 위치 시프팅 할 때 로드 끝에서 루어까지 거리 (개선 버젼)
	float fInitDistance;												//!< 캐스팅 거리 (개선 버젼)
	#region Accessor
	public bool Shot
	{
		set
		{
			bShot = value;
		}
	}
	
	public bool LureCollision
	{
		get
		{
			return bLureCollision;
		}
		
		set
		{
			bLureCollision = value;
		}
	}
	#endregion
	
	#region UnityCallback
	void Awake()
	{
	}
	
	// Use this for initialization
	void Start()
	{
		
	}
	
	// Update is called once per frame
	void Update()
	{
		
	}
	
	void FixedUpdate()
	{
		
		if (gameObject.transform == null)
			return;
		// During a shot the lure object's velocity is zeroed on each step, so only the animation
		// moves it.
		if (bShot == true)
		{
			shotTimer += Time.deltaTime;
			lureObject.GetComponent<Rigidbody>().velocity = Vector3.zero;
			// The shot ends on its own after 2.1 seconds (3 - 0.9) if no trigger hit ends it
			// first.
			if (shotTimer > 3f-0.9f)
			{
				EndShot();
				
			}
			return;
		}
		
		eState gameState = StateManager.Instance().gameState;
		// 루어 위치 세팅
		if ( gameState == default(eState) || gameState == eState.state_None ||		//!< 위치 변경 해줘야 될 상황은
			gameState == eState.state_Reward || gameState == eState.state_Failed)		//!< 초기 상태, Reward, Failed
		{
			// Pulls the body back onto a sphere of radius lineLength; for example, with lineLength
			// 1.2 and a distance of 2.4 the offset is halved.
			Vector3 tmp = GetComponent<Rigidbody>().position - rodEdge.position;
			float mag = tmp.magnitude;
			if (mag > lineLength)
			{
				tmp = tmp * (lineLength / mag);
				GetComponent<Rigidbody>().position = rodEdge.position + tmp;
				GetComponent<Rigidbody>().velocity = Vector3.zero;
			}
		}
		// 낚시질
		else if (gameState == eState.state_Lure || gameState == eState.state_Battle)
		{
			GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
			GetComponent<Rigidbody>().velocity = Vector3.zero;
			// The current height is kept as the base for the reeling steps below.
			savedLength = GetComponent<Rigidbody>().position.y;
		}
		else if (gameState == eState.state_Catch || gameState == eState.state_Result)
		{
			GetComponent<Rigidbody>().velocity = Vector3.zero;
			GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
			(GetComponent<HingeJoint>().connectedBody).velocity = Vector3.zero;
			(GetComponent<HingeJoint>().connectedBody).angularVelocity = Vector3.zero;
			
			Vector3 tmp = transform.position - rodEdge.position;
			// This is the squared distance, so 0.35 corresponds to about 0.59 units.
			float mag = tmp.sqrMagnitude;
			Vector3 tmp1 = GetComponent<Rigidbody>().position;
			
			// Each physics step raises the body 0.04 above the last saved height and lines it up
			// with the rod tip in x and z. For example, y goes from -1.2 to -1.16, then -1.12,
			// until it reaches -0.9 or gets close to the rod.
			if (mag > 0.35f && transform.position.y < -0.9f)
			{
				tmp1.y = savedLength + 0.04f; // 몇초라도 낚시질 하고 잇으면 줄 길이는 누적된다.
				savedLength = tmp1.y;
				GetComponent<Rigidbody>().position = tmp1;
				Vector3 v = GetComponent<Rigidbody>().velocity;
				v.y = 0;
				GetComponent<Rigidbody>().velocity = v;
				
				tmp1 = rodEdge.position;
				tmp1.y = GetComponent<Rigidbody>().position.y;
				GetComponent<Rigidbody>().position = tmp1;
			}
			else
			{
				savedLength = tmp1.y;
			}
		}
	}
	
	/// <summary>
	/// A trigger contact during a shot ends it early, and in battle any contact is recorded for
	/// LureCollision.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{
		if (bShot)
			EndShot();
		
		if( StateManager.Instance().gameState == eState.state_Battle )
		{
			bLureCollision	= true;
		}
	}
	
	#endregion
	
	void EndShot()
	{
		SoundManager.Instance().PlaySnd(SoundManager.eSoundIndex.LureFall, false);
		bShot = false;
		GetComponent<Rigidbody>().velocity = Vector3.zero;
		lureObject.GetComponent<Rigidbody>().velocity = Vector3.zero;
		GetComponent<Animation>().Stop();
		ParticleManager.Instance().lureFalll.Show();
		ParticleManager.Instance().lureFalll.particleScale(0.5f);
		StateManager.Instance().ChangeState(eState.state_Lure);
	}
	
	public void SetLureObject(GameObject lure)
	{
		lureObject = lure;
	}
	
	/// <summary>
	/// SetLureObject must be called first. Gravity stays off and the collider stays a trigger until
	/// ResetLurePos restores the lure object's gravity and the non-trigger collider.
	/// </summary>
	public void Cast()
	{
		bShot = true;
		shotTimer = 0;
		lureObject.GetComponent<Rigidbody>().useGravity = false;
		GetComponent<Rigidbody>().useGravity = false;
		GetComponent<Collider>().isTrigger = true;
		GetComponent<Animation>()["LureShot"].speed = 1.5f;
		GetComponent<Animation>().Play();
		
	}
	
	public void SetCastDistance()
	{
		distance = GameData.Instance().Distance;
	}
	
	/// <summary>
	/// 캐스팅 후 루어 위치 갱신을 위한 로드 끝점에서 루어까지의 연장선 위치를 기억(start)
	/// </summary>
	public void InitLurePosition()
	{
		// Must be called before SetLurePosition, which divides by the distance stored here and
		// scales the magnitude stored here.
		Vector3 tmptmp = GetComponent<Rigidbody>().position - rodEdge.position;
		fInitMagnitude = tmptmp.magnitude;
		fInitDistance = GameData.Instance().Distance;
	}

	/// <summary>
	/// 캐스팅 후 루어 위치 갱신을 할 때 참조하는 위치점 세팅
	/// </summary>
	public void SetLurePosition(int dir, float dirv)
	{
		GetComponent<Rigidbody>().velocity = Vector3.zero;

		float curdis = GameData.Instance().Distance;
		// Ratio of the current cast distance to the one at InitLurePosition, capped at 1 and then
		// shaped by distacneCurve; for example, 10 of 20 gives Evaluate(0.5).
		float dis = curdis / fInitDistance;
		if( dis>1.0f )
		{
			dis	= 1.0f;
		}
		
		if ( dis <= 1.0f )	dis = distacneCurve.Evaluate(dis);
		else				dis = 1.0f + (1.0f - dis) / 2f;
		
		Vector3 newPos = GetComponent<Rigidbody>().position;
		// A positive dir shifts the target sideways by dirv before the direction from the rod tip
		// is taken.
		if (dir > 0)	newPos.x += dirv;
		
		Vector3 newDir = newPos - rodEdge.position;
		Vector3 newNormalDir = newDir / newDir.magnitude;
		// The new point lies along that direction, at fInitMagnitude times the curve value from
		// the rod tip.
		Vector3 rightPos = rodEdge.position + (newNormalDir * (fInitMagnitude * dis));
		rightPos.y = GetComponent<Rigidbody>().position.y;
		
		// X
		if (rightPos.x > 4.0f)	{ rightPos.x = 4.0f;	bLureCollision = true; }
		else if (rightPos.x < -4.0f)	{ rightPos.x = -4.0f;	bLureCollision = true; }
		
		// Z
		if (rightPos.z < -12.0f)	rightPos.z = -12.0f;
		if (rightPos.z > -1.5f)		rightPos.z = -1.5f;
		
		// Y
		rightPos.y = -1.2f;
		
		// Before this, x was bounded to ±4, which also sets bLureCollision, z to between -12 and
		// -1.5, and y was fixed at -1.2.
		transform.position = rightPos;
	}
	
	/// <summary>
	/// 캐스팅 거리가 바뀔 경우 있을 수 있으므로 루어 위치 갱신
	/// </summary>
	public void ResetLurePos()
	{
		// Clamps to lineLength as FixedUpdate does, then snaps the lure object onto the body and
		// restores its gravity and the non-trigger collider.
		Vector3 tmp = GetComponent<Rigidbody>().position - rodEdge.position;
		float mag = tmp.magnitude;
		if (mag > lineLength)
		{
			tmp = tmp * (lineLength / mag);
			GetComponent<Rigidbody>().position = rodEdge.position + tmp;
		}
		lureObject.transform.position = GetComponent<Rigidbody>().position;
		lureObject.GetComponent<Rigidbody>().position = GetComponent<Rigidbody>().position;
		lureObject.GetComponent<Rigidbody>().useGravity = true;
		GetComponent<Collider>().isTrigger = false;
		
		distance = 0;
	}
}
