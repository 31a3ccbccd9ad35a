/*
 * Runs the catch presentation in which a caught fish model is lifted into view. A model is chosen
 * by matching the current fish id against child names of the small and big template groups. It is
 * spawned under that size's spawn point and set as the third line spot of that size's
 * FishLineRender. ShowBig or ShowSmall switch the scene objects of each size and play that size's
 * sound, and PlayAni starts the root clip. Update watches the clip and, once it stops, AllOff
 * tears everything down and moves the state machine to a result state.
 */
using UnityEngine;

public class LiftAniManager : MonoBehaviour
{
	private static LiftAniManager inst = null;
	public static LiftAniManager Instance()
	{
		if(inst == null)
		{
			inst = FindObjectOfType(typeof(LiftAniManager)) as LiftAniManager;
		}
		
		return inst;
	}
	
	public Animation RootAni;
	
	public Transform Dummy_Spawn_Big;
	public Transform Dummy_Spawn_Small;

	public Transform FishLift_big_group;
	public Transform FishLift_small_group;
	public GameObject[] Go_Big;
	public GameObject[] Go_Small;
	
	Transform fish_dummy;
	private bool bAni = false;
	
	public AudioClip soundBig;
	public AudioClip soundSmall;
	
	public AudioSource soundRoot;
	
	public FishLineRender Line_Big;
	public FishLineRender Line_Small;
	
	private string liftFishName;
	private bool liftFishIsbig;
	
	void Update()
	{
		// Once the flagged clip has finished or was stopped, the flag is cleared so AllOff runs a
		// single time.
		if(bAni && !RootAni.IsPlaying("F_Lift_Ani_CamAndSpawnPoint"))
		{
			bAni = false;
			
			AllOff();
		}
	}
	
	public void PlayAni()
	{
		RootAni.Play("F_Lift_Ani_CamAndSpawnPoint");
		bAni = true;
		
		// In a normal battle, ids below 900 get the result white-out and ids of 900 and up get a
		// screen fade.
		if(RF2UI_Control.instance().IsNormalBattle())
		{
			if((int)GameData.Instance ().fishData.id < 900)
			{
				RF2UI_Control.instance().BattleResult_grp.iTween_Result_fish.WhiteOut ();
			}
			else
			{
				RF2UI_Control.instance().ScreenFade.StartFadeOut(2.2f, 0.3f);
			}
		}
		
		if((int)GameData.Instance ().fishData.id < 900 && RF2UI_Control.instance().IsNormalBattle())
		{
			RF2UI_Control.instance().BattleResult_grp.iTween_Result_fish.WhiteOut ();
		}
		
	}
	
	public void AllOff()
	{
		// Go_Big and Go_Small must each hold at least four entries.
		for(int i = 0; i < 4; ++i)
		{
			Go_Big[i].SetActive(false);
			Go_Small[i].SetActive(false);
		}
		
		// lineSpot[2] is either the spawned model or its last child, so it is destroyed and
		// cleared first; the model check below then removes whatever remains.
		if(Line_Big.lineSpot[2] != null)
		{
			DestroyImmediate(Line_Big.lineSpot[2].gameObject);
			Line_Big.lineSpot[2] = null;
		}
		
		if(Line_Small.lineSpot[2] != null)
		{
			DestroyImmediate(Line_Small.lineSpot[2].gameObject);
			Line_Small.lineSpot[2] = null;
		}
		
		if(fish_dummy != null)
		{
			DestroyImmediate(fish_dummy.gameObject);
			fish_dummy = null;
		}

		RootAni.Rewind();
		if(soundRoot.isPlaying)
			soundRoot.Stop();
		
		// Teardown always ends in a result state: the rival result outside a normal battle, the
		// normal result otherwise.
		if(!RF2UI_Control.instance().IsNormalBattle())
			StateManager.Instance().ChangeState(eState.state_RivalBattleResult);
		else
			StateManager.Instance().ChangeState(eState.state_Result);

	}
	
	public void ShowBig()
	{
		for(int i = 0; i < 4; ++i)
		{
			Go_Big[i].SetActive(true);
			Go_Small[i].SetActive(false);
		}
		
		
		
		soundRoot.volume = SettingData.Instance().soundVolume; 
		soundRoot.clip = soundBig;
		soundRoot.Play();
	}
	
	public void ShowSmall()
	{
		for(int i = 0; i < 4; ++i)
		{
			Go_Big[i].SetActive(false);
			Go_Small[i].SetActive(true);
		}
		
		soundRoot.volume = SettingData.Instance().soundVolume; 
		soundRoot.clip = soundSmall;
		soundRoot.Play();
		
	}
	
	[ContextMenu("Show")]
	public void ShowFishLift()
	{
		GameData gameData = GameData.Instance();	
		int id = (int)gameData.fishData.id;
		// Ids below 10 get a leading zero, so id 7 searches for "07". The key is compared with the
		// second '_'-separated part of each child name, so every child name needs an underscore.
		string findId = id.ToString();
		if( id < 10 )
			findId = "0" + findId;

		int findIdx = 0;
		bool isSmall = true;
		
		// The last match wins. isSmall ends false on a small-group match; otherwise the big group
		// is searched and the big path is taken, with findIdx left at 0 if nothing matches there.
		for(int i = 0; i < FishLift_small_group.childCount; ++i)
		{
			if(FishLift_small_group.GetChild(i).name.Split('_')[1].Equals(findId))
			{
				isSmall = false;
				findIdx = i;
			}
		}
		
		if(isSmall)
		{
			for(int i = 0; i < FishLift_big_group.childCount; ++i)
			{
				if(FishLift_big_group.GetChild(i).name.Split('_')[1].Equals(findId))
				{
					isSmall = true;
					findIdx = i;
				}
			}
		}
		
		if( fish_dummy != null )
		{
			GameObject.Destroy( fish_dummy.gameObject );
			fish_dummy = null;
		}
		
		if(isSmall)
		{
			ShowBig();
			
			// The clone is parented to the big spawn point and given the template's local pose.
			fish_dummy = (Transform)Instantiate(FishLift_big_group.GetChild(findIdx).transform);
			fish_dummy.parent = Dummy_Spawn_Big;
			
			fish_dummy.localPosition = FishLift_big_group.GetChild(findIdx).transform.localPosition;
			fish_dummy.localRotation = FishLift_big_group.GetChild(findIdx).transform.localRotation;
			fish_dummy.localScale = FishLift_big_group.GetChild(findIdx).transform.localScale;
			
			// A model with more than one child anchors the line at its last child, otherwise at
			// itself.
			if(fish_dummy.childCount > 1)
			{
				Line_Big.lineSpot[2] = fish_dummy.GetChild(fish_dummy.childCount - 1);
			}
			else
			{
				Line_Big.lineSpot[2] = fish_dummy;
			}
		}
		else
		{
			ShowSmall();
			
			fish_dummy = (Transform)Instantiate(FishLift_small_group.GetChild(findIdx).transform);
			fish_dummy.parent = Dummy_Spawn_Small;
			
			fish_dummy.localPosition = FishLift_small_group.GetChild(findIdx).transform.localPosition;
			fish_dummy.localRotation = FishLift_small_group.GetChild(findIdx).transform.localRotation;
			fish_dummy.localScale = FishLift_small_group.GetChild(findIdx).transform.localScale;
			
			if(fish_dummy.childCount > 1)
			{
				Line_Small.lineSpot[2] = fish_dummy.GetChild(fish_dummy.childCount - 1);
			}
			else
			{
				Line_Small.lineSpot[2] = fish_dummy;
			}
		}
		
		PlayAni();
	}

	/// <summary>
	/// Loads the model from its size's asset bundle folder under the matching template's name,
	/// using the template only for its local pose. A fish id with no matching child leaves aniFish
	/// null, so the id must match a template.
	/// </summary>
	public void MakeLiftFish()
	{
		GameData gameData = GameData.Instance();	
		int id = (int)gameData.fishData.id;
		string findId = id.ToString();
		Transform aniFish = null;

		if( id < 10 )
			findId = "0" + findId;

		liftFishIsbig = true;

		for(int i = 0; i < FishLift_small_group.childCount; ++i)
		{
			if(FishLift_small_group.GetChild(i).name.Split('_')[1].Equals(findId))
			{
				liftFishIsbig = false;
				liftFishName = FishLift_small_group.GetChild(i).name;
				aniFish = FishLift_small_group.GetChild(i);
			}
		}
		
		if(liftFishIsbig)
		{
			for(int i = 0; i < FishLift_big_group.childCount; ++i)
			{
				if(FishLift_big_group.GetChild(i).name.Split('_')[1].Equals(findId))
				{
					liftFishIsbig = true;
					liftFishName = FishLift_big_group.GetChild(i).name;
					aniFish = FishLift_big_group.GetChild(i);
				}
			}
		}
		
		if( fish_dummy != null )
		{
			DestroyImmediate( fish_dummy.gameObject );
			fish_dummy = null;
		}

		if(liftFishIsbig)
		{
			fish_dummy = AssetBundleMgr.LoadABPrefab("Assets/AB_Prefab/Fish_Lift/big/", liftFishName).transform;
			fish_dummy.parent = Dummy_Spawn_Big;
			fish_dummy.localPosition = aniFish.localPosition;
			fish_dummy.localRotation = aniFish.localRotation;
			fish_dummy.localScale = aniFish.localScale;
			
			if(fish_dummy.childCount > 1)
			{
				Line_Big.lineSpot[2] = fish_dummy.GetChild(fish_dummy.childCount - 1);
			}
			else
			{
				Line_Big.lineSpot[2] = fish_dummy;
			}
		}
		else
		{
			fish_dummy = AssetBundleMgr.LoadABPrefab("Assets/AB_Prefab/Fish_Lift/small/", liftFishName).transform;
			fish_dummy.parent = Dummy_Spawn_Small;
			fish_dummy.localPosition = aniFish.localPosition;
			fish_dummy.localRotation = aniFish.localRotation;
			fish_dummy.localScale = aniFish.localScale;
			
			if(fish_dummy.childCount > 1)
			{
				Line_Small.lineSpot[2] = fish_dummy.GetChild(fish_dummy.childCount - 1);
			}
			else
			{
				Line_Small.lineSpot[2] = fish_dummy;
			}
		}
	}
	
	public void ShowFishLiftNew()
	{
		// For map indices 123 and 124 the rig is first moved to a fixed world position.
		if(RF2UI_Control.instance().selectMapControl.MapIndex == 123 || RF2UI_Control.instance().selectMapControl.MapIndex == 124)
			transform.position = new Vector3(2f, 0.32f, 0.8f);
		
		
		GameData gameData = GameData.Instance();	
		// Ids of 900 and up go through ShowFishLift, which replaces any model from MakeLiftFish
		// with a template clone.
		if( (int)gameData.fishData.id >= 900)
		{
			ShowFishLift();
			return;
		}
		// Uses the size flag left by MakeLiftFish, which is false before its first call.
		if(liftFishIsbig)
		{
			ShowBig();
		}
		else
		{
			ShowSmall();
		}
		
		PlayAni();
		
		//백라이트 필터 켜기
		RF2UI_Control.instance().VFX_Lift_BackLight.SetActive(true);		
	}
	
	public void RemoveLiftFish()
	{
		if(fish_dummy != null)
		{
			DestroyImmediate(fish_dummy.gameObject);
			fish_dummy = null;
		}
	}
}
