using UnityEngine;

// 주사위 애니메이션이 끝나면 MarblePopup의 EndDiceAni를 호출
public class DiceAni : MonoBehaviour {
	
	public void EndAni()
	{
		// This is called when the dice animation ends, and MarblePopup must exist by then.
		EventManager.instance().MarblePopup.EndDiceAni();
	}
}
