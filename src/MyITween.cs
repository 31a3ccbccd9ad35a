/*
 * On enable, restarts an iTween value tween from 0 to 1 over 1.5 seconds that sets this object's
 * UISprite alpha, looping as loopType says.
 */
using UnityEngine;

public class MyITween : MonoBehaviour {
    public iTween.LoopType loopType;
    public iTween.EaseType easeType = iTween.EaseType.linear;

	void ChangeAlpha(float alpha) {
		this.gameObject.GetComponent<UISprite>().alpha = alpha;
	}

	void OnEnable() {
		iTween.Stop(gameObject, "value");
		iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", 1, "time", 1.5, "onupdate", "ChangeAlpha", "looptype", loopType.ToString()));
		
	}
}
