/*
 * Drives a slider gauge: SetValue writes the slider and shows thum only for values strictly
 * between 0 and 1, while SetChangeValue tweens from the current value to a target with iTween,
 * feeding each step through ChangeValue.
 */
using UnityEngine;

public class FeverGauge : MonoBehaviour {
	
	UISlider slider;
	public GameObject thum;
	public float duration;

	
	void Awake()
	{
		slider = transform.GetComponent<UISlider>();	
	}
	
	void OnDisable()
	{
		iTween.Stop(gameObject);
	}
	
	public void SetValue(float _value)
	{
		slider.value = _value;
		thum.SetActive(_value > 0 && _value < 1);
	}
	
	public void SetChangeValue(float toValue)
	{
		// The slider is fetched again here in case this runs before Awake.
		if(slider == null)
			slider = transform.GetComponent<UISlider>();
		
		// Stopping first keeps an older tween on this object from fighting the new one.
		iTween.Stop(gameObject);
		
		float nowValue = slider.value;
		if(nowValue != toValue)
		{
			iTween.ValueTo(gameObject, iTween.Hash( "from", new Vector2(0,nowValue), 
				"to",  new Vector2(0, toValue), 
				"time", duration,
				"delay", 0.0f,
				"onupdate", "ChangeValue"));
		}
	}
	
	void ChangeValue(Vector2 _value)
	{
		SetValue( _value.y );
	}
}
