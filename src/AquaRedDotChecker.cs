/*
 * Asks the aquarium UI to refresh its red dot on enable and then every 60 seconds; disabling the
 * object stops the loop.
 */
using UnityEngine;
using System.Collections;

public class AquaRedDotChecker : MonoBehaviour {

	private void OnEnable()
	{
		StartCoroutine(CheckRedDot());
	}

	private void OnDisable()
	{
		StopAllCoroutines();
	}

	IEnumerator CheckRedDot()
	{
		while(true)
		{
			if(AquariumUI.Instance != null)
			{
				AquariumUI.Instance.CheckAquaRedDot();
			}
			yield return new WaitForSeconds(60f);
		}

	}
}
