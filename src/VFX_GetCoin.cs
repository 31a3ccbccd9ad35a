using UnityEngine;

/// <summary>
/// Money from a sold aquarium fish (prefabs VFX_GetCoinEff / VFX_GetGemEff): it is handed the reply's
/// new total of that money; "+gain" rises from the price icon, then the top bar takes the total.
/// </summary>
public class VFX_GetCoin : MonoBehaviour
{
	public UILabel labValue;
	public Vector3 _Rise = new Vector3(0f, 0.3f, 0f);
	public float _Time = 1f;
	bool m_bGem;
	int m_iTotal;

	public void ShowEffect(Vector3 pos, int coin)
	{
		Play(pos, coin, false);
	}

	public void ShowEffectGem(Vector3 pos, int gem)
	{
		Play(pos, gem, true);
	}

	void Play(Vector3 pos, int value, bool gem)
	{
		m_bGem = gem;
		m_iTotal = value;
		transform.position = pos;
		labValue.text = "+" + (value - (gem ? (int)Player.Instance().Bucks : (int)Player.Instance().Coins));
		gameObject.SetActive(true);
		SoundManager.Instance().PlaySnd(SoundManager.eSoundIndex.Reward, false);
		iTween.MoveTo(gameObject, iTween.Hash("position", pos + _Rise, "time", _Time, "easetype", iTween.EaseType.easeOutCubic, "oncomplete", "OnMoveEnd"));
	}

	void OnMoveEnd()
	{
		if (m_bGem) Player.Instance().Bucks = m_iTotal;
		else Player.Instance().Coins = m_iTotal;
		Destroy(gameObject);
	}
}
