using UnityEngine;

/// <summary>
/// Money from a sold aquarium fish (prefabs VFX_GetCoinEff / VFX_GetGemEff): "+amount" rises from
/// the price icon, then the effect removes itself.
/// </summary>
public class VFX_GetCoin : MonoBehaviour
{
	public UILabel labValue;
	public Vector3 _Rise = new Vector3(0f, 0.3f, 0f);
	public float _Time = 1f;

	public void ShowEffect(Vector3 pos, int coin)
	{
		Play(pos, coin);
	}

	public void ShowEffectGem(Vector3 pos, int gem)
	{
		Play(pos, gem);
	}

	void Play(Vector3 pos, int value)
	{
		transform.position = pos;
		labValue.text = "+" + value;
		gameObject.SetActive(true);
		SoundManager.Instance().PlaySnd(SoundManager.eSoundIndex.Reward, false);
		iTween.MoveTo(gameObject, iTween.Hash("position", pos + _Rise, "time", _Time, "easetype", iTween.EaseType.easeOutCubic, "oncomplete", "OnMoveEnd"));
	}

	void OnMoveEnd()
	{
		Destroy(gameObject);
	}
}
