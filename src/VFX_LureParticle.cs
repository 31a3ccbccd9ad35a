/*
 * Chooses which lure effects show: in battle only the small smoke, otherwise the electric effect
 * and the large smoke. Start applies the choice again, so a _isBattle value set between OnEnable
 * and Start is still honoured.
 */
using UnityEngine;

public class VFX_LureParticle : MonoBehaviour {
	
	public ParticleSystem	_LureElectric_EFF;
	public ParticleSystem	_LureSmoke_EFF;
	public ParticleSystem	_LureSmokeSmall_EFF;
	
	public bool	_isBattle;

	void Start ()
	{
		OnEnable();
	}
	
	void OnEnable()
	{
		if (_isBattle)
		{
			_LureElectric_EFF.gameObject.SetActive(false);
			_LureSmoke_EFF.gameObject.SetActive(false);
			_LureSmokeSmall_EFF.gameObject.SetActive(true);
		}
		else
		{
			_LureElectric_EFF.gameObject.SetActive(true);
			_LureSmoke_EFF.gameObject.SetActive(true);
			_LureSmokeSmall_EFF.gameObject.SetActive(false);
		}
	}
}
