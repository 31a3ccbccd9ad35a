/*
 * Owns the map camera rig: it waits until an object tagged MapCamera exists and MapManager reports
 * IsBeginEnd, then adopts that camera as a child and wires its CameraControl to the rod. Start
 * makes the first attempt and Update repeats it each frame until Begin has run. Awake disables the
 * animation and the follow camera and records the starting pose, which the tracking, reset and
 * look-at-lure methods restore. Pause, Resume and CameraReset act on camCon, so they need Begin or
 * an inspector assignment first.
 */
using UnityEngine;

public class CameraManager : MonoBehaviour
{
    private static CameraManager inst = null;

    public FollowCamera followCamera;
    public GameObject battleResultCamera;
    public CameraControl camCon;
    
    private bool begin = false;
    private Vector3 camPos;
    private Quaternion camRot;
    
    private Vector3 lookat;
    private Vector3 pos;
    
    /// <summary>
    /// Cached after the first successful search; while no CameraManager exists it returns null and
    /// searches again on the next call.
    /// </summary>
    public static CameraManager Instance()
    {
        if (inst == null)
        {
            inst = GameObject.FindObjectOfType(typeof(CameraManager)) as CameraManager;
        }
        
        return inst;
    }
    
    void Awake()
    {
        GetComponent<Animation>().enabled = false;
        followCamera.enabled = false;
        
        camPos = transform.position;
        camRot = transform.rotation;
    }
    // Use this for initialization
    void Start ()
    {
        GameObject camObject = GameObject.FindGameObjectWithTag("MapCamera");
        bool isBeginEnd = false;
        if (MapManager.Instance() != null)
        {
            isBeginEnd = MapManager.Instance().IsBeginEnd();
        }
        
        if (camObject == null || !isBeginEnd)
        {
            return;
        }
        
        Begin(camObject);
    }
    
    // Update is called once per frame
    void Update () 
    {
        if (!begin)
        {
            GameObject camObject = GameObject.FindGameObjectWithTag("MapCamera");
            bool isBeginEnd = false;
            if (MapManager.Instance() != null)
            {
                isBeginEnd = MapManager.Instance().IsBeginEnd();
            }
            
            if (camObject == null || !isBeginEnd)
            {
                return;
            }
            
            Begin(camObject);
        }
    }
    
    public void TrackingStart()
    {
		GetComponent<Animation>().enabled = true;
		// Requires a clip named Tracking, which plays at 1.5 times its normal speed.
		GetComponent<Animation>()["Tracking"].speed = 1.5f;
		GetComponent<Animation>().Play();
        transform.position = camPos;
        transform.rotation = camRot;
    }
    
    public void CameraReset()
    {
        GetComponent<Animation>().Stop();
		GetComponent<Animation>().enabled = false;

        camCon.ResetCamera();
        transform.position = camPos;
        transform.rotation = camRot;            
    }
    
    public void Begin(GameObject o)
    {
        begin = true;
        o.transform.parent = transform;
        camCon = o.GetComponent<CameraControl>();
        // Takes the RodControl from the RodManager instance, so RodManager must already exist when
        // the camera is adopted.
        camCon.rodControl = RodManager.Instance().gameObject.GetComponent<RodControl>();
        Vector3 p = o.transform.localPosition;
        // Only X is forced; the camera keeps its local Y and Z.
        p.x = 0.05f;
        o.transform.localPosition = p;
        camCon.maxAngle = 5.0f;
    }
    
    public void Pause()
    {
        camCon.Pause = true;
    }
    
    public void Resume()
    {
        camCon.Pause = false;
    }
    
    public void LookAtLure()
    {
        followCamera.SetAddPos(1.0f);
        followCamera.enabled = true;
    }
    
    public void ResetLookAtLure()
    {
        followCamera.SetAddPos(1.0f);
        followCamera.enabled = false;
        
        if (camCon != null)
        {
            camCon.ResetCamera();
            transform.position = camPos;
            transform.rotation = camRot;
        }
        
        // Runs even when camCon is null, so the rig ends at a 12 degree local pitch that overrides
        // the restored rotation.
        transform.localRotation = Quaternion.Euler(new Vector3(12, 0, 0));
    }

    public void FollowCameraFeverValue(float value)
    {
        followCamera.SetAddPos(value);
    }
}
