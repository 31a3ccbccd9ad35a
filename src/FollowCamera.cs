/*
 * Each physics step aims the first child at the target. In camera view 1 the aim point is moved
 * back along z by an offset from SetAddPos; for example, a value of 2 moves it back 3 units.
 */
using UnityEngine;

public class FollowCamera : MonoBehaviour
{
    public Transform targetTransform;
    private Transform thisTransform;
    private Vector3 targetPos;

    private float fAddPos;

    private void Start()
    {
        thisTransform = gameObject.transform;
    }

    private void FixedUpdate()
    {
        targetPos = targetTransform.position;
        if (GlobalData.Instance().BattleCameraView == 1)
            targetPos.z -= (float)fAddPos;
        thisTransform.GetChild(0).LookAt(targetPos);
    }
    public void SetAddPos(float value)
    {
        if (GlobalData.Instance().BattleCameraView == 1)
            fAddPos = 1.5f * value;
        else
            fAddPos = 0.0f;
    }
}
