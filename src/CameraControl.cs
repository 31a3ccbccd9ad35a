/*
 * Aims a camera by easing its pitch and yaw toward target angles chosen from the game state that
 * StateManager reports. Update sets the targets each frame: pitch is 24 degrees during catch and
 * battle and 29 otherwise, and yaw either faces the lure or accumulates the rod's Y angle, clamped
 * to 180 plus or minus maxAngle. LateUpdate then moves the transform part of the way toward those
 * targets unless it is paused or the state is cast.
 */
using UnityEngine;

public class CameraControl : MonoBehaviour
{
    #region Members
    public RodControl rodControl;
    
    private Vector2 lastTapPoint;
    private int fingerId;
    private float lastAngle;

    /// <summary>
    /// Half-width in degrees of the allowed yaw band around 180; with 5 the yaw target stays
    /// between 175 and 185.
    /// </summary>
    public float maxAngle = 5.0f;
    private float rotationTargetY = 180;
    private float rotationTargetY_last;
    private float rotationTargetX = 29f;
    private float rotationVelocity;
    private Quaternion orientRotation;
    private bool bPause;
    
    /// <summary>
    /// Only LateUpdate reads this flag, so while paused Update keeps computing targets and the rod
    /// angle keeps accumulating into the yaw target.
    /// </summary>
    public bool Pause
    {
        get {
            return bPause;
        }
        set {
            bPause = value;
        }
    }
    #endregion
    #region Monobehaviours
    void Awake()
    {
    
       GetComponent<Camera>().clearFlags = CameraClearFlags.SolidColor;
       // Saved so ResetCamera can return the camera to its starting orientation.
       orientRotation = transform.rotation;
    }
    
	// Update is called once per frame
	void Update ()
    {  
        if (StateManager.Instance() == null)
        {
            return;
        }
        
        if (StateManager.Instance().gameState == eState.state_Catch || 
            StateManager.Instance().gameState == eState.state_Battle)
        {
            rotationTargetX = 24.0f;
        }
        else
        {
            rotationTargetX = 29.0f;
        }                
        
        if ((StateManager.Instance().gameState == eState.state_Battle ||
             StateManager.Instance().gameState == eState.state_Catch  ||
             StateManager.Instance().gameState == eState.state_Lure)
            )
        {
            Vector3 fishPos = LureManager.Instance().lureCon.transform.position;
            Vector3 camPos  = this.transform.position;
            Vector3 dd      = fishPos - camPos;
            // Vector3.Angle is unsigned (0 to 180) and measured from world right. A lure straight
            // along the camera's +Z gives 90 and a target of 180, while one 10 degrees toward +X
            // gives 80 and 170, which the clamp below raises to 175.
            float rotation  = (float)Vector3.Angle(Vector3.right, dd);
            
            rotationTargetY = rotation + 90.0f;
        }
        else if (rodControl != null)
        {
            // Outside the lure-tracking states, yaw is steered by the rod, subtracting its
            // reported Y angle every frame.
            rotationTargetY -= rodControl.GetRodAngleY();
        }
        
        if (rotationTargetY < -maxAngle + 180)
        {
            rotationTargetY = -maxAngle + 180;
        }
        else if (rotationTargetY >= maxAngle + 180) 
        {
            rotationTargetY = maxAngle + 180;
        }       
	}
    
    void CameraRotate(Vector2 tapPos)
    {
        Vector2 firstTapDir = lastTapPoint - tapPos;
        firstTapDir.Normalize();
        
        float flag = Vector2.Dot(firstTapDir, Vector2.right);
        
        
        float angle = Vector2.Dot(lastTapPoint.normalized, tapPos.normalized);
        
        if(angle < 1.0f)
        {
            angle = Mathf.Acos(angle);
            rotationTargetY += angle * Mathf.Rad2Deg * flag;
            
            if (rotationTargetY < -maxAngle + 180)
            {
                rotationTargetY = -maxAngle + 180;
            }
            else if (rotationTargetY >= maxAngle + 180) 
            {
                rotationTargetY = maxAngle + 180;
            } 
        }
    }
    
    void LateUpdate()
    {   
        if (bPause)
        {
            return;
        }
        
        if (StateManager.Instance() == null)
        {
            return;
        }

        if (StateManager.Instance().gameState == eState.state_Cast) 
        {
            return;
        }
    
        Vector3 euler = transform.eulerAngles;
        float r = euler.x;
        float a = euler.y;

        bool bUpdate = false;

        // Pitch eases every frame until it reaches its target; yaw easing only runs on frames
        // where its target changed.
        if (!Mathf.Approximately(euler.x, rotationTargetX))
        {
            // Each frame closes 5% of the remaining pitch gap; going from 29 toward 24, the first
            // step gives 28.75.
            r = Mathf.LerpAngle(euler.x, rotationTargetX, 0.05f);
            bUpdate = true;
        }

        if (rotationTargetY_last != rotationTargetY)
        {
        a = Mathf.LerpAngle(euler.y, rotationTargetY, 0.01f);
            rotationTargetY_last = rotationTargetY;
            bUpdate = true;
        }

        if (bUpdate)
        {
            euler.y = a;
            euler.x = r;
            transform.eulerAngles = euler;
        }
    }
    #endregion
    public void ResetCamera()
    {
        transform.rotation = orientRotation;
    }

    public void BlureEnable(bool bEnable)
    {
    }
}
