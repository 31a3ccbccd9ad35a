using UnityEngine;

/// <summary>
/// Reward effect of one counter (coins, bucks, energy, exp): the icon flies from where the reward
/// was given to the counter. The object is active only while the effect plays.
/// </summary>
public class VFX_GetReward : MonoBehaviour
{
	public Transform _Target;		// the counter the icon flies to
	public Transform _TargetExp;	// the exp gauge of the result screen
	public float _Time = 0.7f;
	public iTween.EaseType _EaseType = iTween.EaseType.easeInCubic;

	void Awake()
	{
		gameObject.SetActive(false);
	}

	public void ShowEffect(Vector3 pos)
	{
		Play(pos, _Target);
	}

	public void ShowEffectExp(Vector3 pos)
	{
		Play(pos, _TargetExp != null ? _TargetExp : _Target);
	}

	void Play(Vector3 pos, Transform target)
	{
		iTween.Stop(gameObject);
		transform.position = pos;
		gameObject.SetActive(true);
		SoundManager.Instance().PlaySnd(SoundManager.eSoundIndex.Reward, false);
		iTween.MoveTo(gameObject, iTween.Hash("position", target.position, "time", _Time, "easetype", _EaseType, "oncomplete", "OnMoveEnd"));
	}

	// Once a coin or bucks icon reaches the top bar, it shows the new totals that waited for it.
	void OnMoveEnd()
	{
		RF2UI_Control ui = RF2UI_Control.instance();
		if (this == ui.VFX_GetReward_Coin || this == ui.VFX_GetReward_Bucks)
		{
			Player player = Player.Instance();
			player.Coins = player.GetTempCoins;
			player.Bucks = player.GetTempBucks;
		}
		gameObject.SetActive(false);
	}
}
