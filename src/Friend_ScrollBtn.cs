/*
 * Every frame, matches this object's UISprite height to the parent BoxCollider's y size and places
 * it at that collider's local center.
 */
using UnityEngine;

public class Friend_ScrollBtn : MonoBehaviour {
	
	private int _SpritezHeight = 0;
	private Vector3 _SpritePos = Vector3.zero;
	
	// Update is called once per frame
	void Update () 
	{
		_SpritezHeight = (int)this.transform.parent.gameObject.GetComponent<BoxCollider>().size.y;
		this.gameObject.GetComponent<UISprite>().height = _SpritezHeight;
		
		_SpritePos = this.transform.parent.gameObject.GetComponent<BoxCollider>().center;
		this.gameObject.transform.localPosition = _SpritePos;
	}
}
