/*
 * Spins its object without end around local z. Each enable zeroes the local rotation and arms a
 * latch, the next Update starts a looping linear iTween.RotateBy, and OnDisable stops the tween
 * and zeroes the rotation again.
 */
using UnityEngine;

public class iTween_lightBeam_rotation : MonoBehaviour {

    public float _Time = 20f;
    [Range(-1f, 1f)]
    public float _Direction = -1f;

    private bool _isOnEnable;

    void Update() {
        if (_isOnEnable) {
            _isOnEnable = false;

            // RotateBy amounts are in full turns, so _Direction -1 with _Time 20 turns the object
            // once every 20 seconds in the negative z direction.
            iTween.RotateBy(gameObject, iTween.Hash("z", _Direction, "time", _Time, "delay", 0f, "islocal", true, "looptype", "loop", "easetype", "linear"));
		}
    }

    void OnEnable() {
        gameObject.transform.localEulerAngles = Vector3.zero;

        _isOnEnable = true;
    }

    void OnDisable() {
        iTween.Stop(gameObject);

        gameObject.transform.localEulerAngles = Vector3.zero;
    }
}
