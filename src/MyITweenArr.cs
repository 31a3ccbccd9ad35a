/*
 * Fades each sprite in go_obj from transparent to opaque, one after another, and restarts the
 * sequence each time the object is enabled.
 */
#region Using Declarations
using UnityEngine;
#endregion
public class MyITweenArr : MonoBehaviour {
	public iTween.LoopType loopType;
	public GameObject[] go_obj;
	
	bool bEnable = false;
	
	void ChangeAlpha(Vector2 alpha)
	{
		// The tweened Vector2 carries the array index in x, which stays constant because from and
		// to share it, and the alpha in y.
		int index = (int)alpha.x;
		
		go_obj[index].GetComponent<UISprite>().alpha = alpha.y;
	}
	
	
	void OnEnable()
	{
		iTween.Stop( gameObject );
		bEnable = true;
	}
	
	void OnDisable()
	{
		iTween.Stop( gameObject );
	}
	
	void Update() {
		if( bEnable == true ) {
			bEnable = false;
			
			for( int i = 0; i < go_obj.Length; ++i ) {
			// Each fade lasts 1.5 s and starts i * 1.5 s after enabling, so object 2 begins at 3
			// s.
			iTween.ValueTo( gameObject, iTween.Hash( "from", new Vector2(i,0.0f), "to", new Vector2(i,1.0f), "time", 1.5, "onupdate", "ChangeAlpha", "looptype", loopType.ToString() ,"delay",i*1.5f) );
			}
		}
		
	}
}
