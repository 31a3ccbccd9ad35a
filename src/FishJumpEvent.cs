/*
 * Plays fish-jump effects at this object's position. Leaving the water hides the battle effect and
 * shows a start particle; entering splashes, restores the battle effect, plays the fall sound and
 * advances a running jump tutorial.
 */
using UnityEngine;

public class FishJumpEvent : MonoBehaviour
{
	public void OutOfWater()
	{
		ParticleManager.Instance().fishBattle.ShowByJump(false);
		Vector3 position = base.transform.position;
		ParticleManager.Instance().fishJumpStartParticle.Show(position);
	}

	public void EnterTheWater()
	{
		Vector3 position = base.transform.position;
		ParticleManager.Instance().fishJumpParticle.Show(position);
		ParticleManager.Instance().fishBattle.ShowByJump(true);
		SoundManager.Instance().PlayFishFallSound();
		if (TutorialMgr.Instance().IsPlayingTutorial(TutorialMgr.TYPE.TUTORIAL_TYPE_JUMP) || TutorialMgr.Instance().IsPlayingTutorial(TutorialMgr.TYPE.TUTORIAL_TYPE_BOSS_JUMP))
		{
			TutorialMgr.Instance().NextStep();
		}
	}
}
