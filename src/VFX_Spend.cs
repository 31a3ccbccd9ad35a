using UnityEngine;

/// <summary>
/// Energy spent on entering a map: while the component is enabled, the energy icon drops from the
/// counter; it switches itself off at _EndTime.
/// </summary>
public class VFX_Spend : MonoBehaviour
{
	public Transform _Icon;
	public Vector3 _Move = new Vector3(0f, -80f, 0f);
	public float _EndTime = 1f;

	Vector3 _StartPos;
	float _FTime;

	void Awake()
	{
		_StartPos = _Icon.localPosition;
		_Icon.gameObject.SetActive(false);
		enabled = false;
	}

	void OnEnable()
	{
		_FTime = 0f;
		_Icon.localPosition = _StartPos;
		_Icon.gameObject.SetActive(true);
	}

	void Update()
	{
		_FTime += Time.deltaTime;
		_Icon.localPosition = _StartPos + _Move * Mathf.Clamp01(_FTime / _EndTime);
		if (_FTime >= _EndTime)
		{
			_Icon.localPosition = _StartPos;
			_Icon.gameObject.SetActive(false);
			enabled = false;
		}
	}
}
