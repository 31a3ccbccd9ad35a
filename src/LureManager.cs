/*
 * Owns the lure model that hangs from this object's hinge joint. SetLureType loads the equipped
 * lure, or the first inventory lure when none is equipped, but only when no model is held. It then
 * connects the hinge to that model and hands it to the lureControl fetched in Awake. ChangeLure
 * discards the model to force a reload, while the enable, disable and connect methods reattach
 * bodies and joints between casts.
 */
using UnityEngine;


public class LureManager : MonoBehaviour
{
	private static LureManager inst = null;
    public static LureManager Instance()
    {
        if(inst == null)
        {
            inst = FindObjectOfType(typeof(LureManager)) as LureManager;
        }
		
        return inst;
    }

	public GameObject lureObject;
	public lureControl lureCon;
	
	public LureData lureData;
	
	void Awake()
	{
		lureCon	= GetComponent<lureControl>();
	}

	// Use this for initialization
	void Start ()
	{
		transform.rotation = Quaternion.identity;
		
		SetLureType();
	}
	
	public void SetLureType()
	{
		lureData = Player.Instance().Inventory.GetEquipLureData();
		if(lureData == null)
			lureData = Player.Instance().Inventory.GetLureDataFromIndex(0);
		
		if(lureObject == null)
		{
			lureObject = AssetBundleMgr.LoadABPrefab("Assets/AB_Prefab/Lure_prefab/",lureData.abPrefabPath);
			lureObject.transform.parent = transform;
			lureObject.GetComponent<Rigidbody>().position = GetComponent<Rigidbody>().position;
			lureObject.transform.position = transform.position;
			lureObject.transform.Rotate(-90f, 180f, 0f);
			
			NGUITools.SetLayer(lureObject, gameObject.layer);
		}
		
		// Scale is reapplied on every call, including when an existing model is kept.
		lureObject.transform.localScale = Vector3.one * 0.6f;
		
		((HingeJoint)GetComponent<Rigidbody>().GetComponent<HingeJoint>()).connectedBody = lureObject.GetComponent<Rigidbody>();
		
		lureCon.SetLureObject(lureObject);
	}
	
	public void ChangeLure()
	{
		if(lureObject != null)
			Destroy (lureObject);
		
		lureObject = null;
		
		transform.rotation = Quaternion.identity;
		
		SetLureType();
	}
	
	/// <summary>
	/// Restores the lure after it was detached: it reparents the model, snaps its body to this one,
	/// reconnects the hinge, clears leftover motion and makes the collider solid again.
	/// </summary>
	public void EnableLureBody()
	{
		lureObject.transform.parent = transform;
		lureObject.GetComponent<Rigidbody>().position = GetComponent<Rigidbody>().position;
		lureObject.transform.position = transform.position;
		if(!lureObject.activeSelf)
			lureObject.SetActive(true);
		
		((HingeJoint)GetComponent<Rigidbody>().GetComponent<HingeJoint>()).connectedBody = lureObject.GetComponent<Rigidbody>();
		GetComponent<Rigidbody>().useGravity = true;
		GetComponent<Rigidbody>().velocity = Vector3.zero;
		GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
		GetComponent<Collider>().isTrigger = false;
	}
	
	/// <summary>
	/// Swaps the hinge from the lure to the given body; EnableLureBody or SetLureType connects the
	/// lure again.
	/// </summary>
	public void SetFishObject(Rigidbody body)
	{
		((HingeJoint)GetComponent<Rigidbody>().GetComponent<HingeJoint>()).connectedBody = body;
	}
	
	public void LureShot()
	{
		lureCon.Cast();
	}
	
	public void DisableObject()
	{
		Support.SetActiveRecursively(lureObject, false);
		transform.rotation = Quaternion.identity;
	}
	
	public void EnableObject()
	{
		Support.SetActiveRecursively(lureObject, true);
		EnableLureBody();
		
		lureCon.ResetLurePos();
	}
	
	public void ConnectRodEdge(bool bConnect)
	{
		
		// Motion is cleared before the rod edge's spring joint takes this body, so the spring
		// starts from rest; disconnecting also resets the local rotation.
		if(bConnect)
		{
			GetComponent<Rigidbody>().velocity = Vector3.zero;
			GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
			lureCon.rodEdge.GetComponent<SpringJoint>().connectedBody = GetComponent<Rigidbody>();
		}
		else
		{
			lureCon.rodEdge.GetComponent<SpringJoint>().connectedBody = null;
			transform.localRotation = Quaternion.identity;
		}
		
	}
	
}
