/*
 * Holds the scene's particle controllers, hides them at start and tears them down together.
 * DestoryAllParticle destroys the object of each ParticleControl whose IsEnded is false and hides
 * the jump particle.
 */
using UnityEngine;

public class ParticleManager : MonoBehaviour
{
	private static ParticleManager inst = null;
	public static ParticleManager Instance()
	{
		if(inst == null)
		{
			inst = FindObjectOfType(typeof(ParticleManager)) as ParticleManager;
		}
		
		return inst;
	}

	public ParticleControl basic;
	public ParticleControl lureFalll;
	public ParticleControl fishBite;
	public ParticleControl catchFish;
	public ParticleControl fishBattle;
	public ParticleControl_FishJump fishJumpParticle;
	public ParticleControl_FishJump fishJumpStartParticle;
	
	
	void Start ()
	{
		basic.Hide();
		lureFalll.Hide();
		fishBite.Hide();
		catchFish.Hide();
		fishBattle.Hide();
		fishJumpParticle.Hide();
	}
	
	public void DestoryAllParticle()
	{
		// IsEnded is false for a hidden control too, so hidden objects are destroyed as well.
		if(!basic.IsEnded)
			basic.DestroyParticle();

		if(!lureFalll.IsEnded)
			lureFalll.DestroyParticle();
		
		if(!fishBite.IsEnded)
			fishBite.DestroyParticle();
		
		if(!catchFish.IsEnded)
			catchFish.DestroyParticle();
		
		if(!fishBattle.IsEnded)
			fishBattle.DestroyParticle();
		
		fishJumpParticle.Hide();
	}
	
	public void ShowFishJumpParticle(Vector3 pos)
	{
		fishJumpParticle.Show(pos);
	}
}
