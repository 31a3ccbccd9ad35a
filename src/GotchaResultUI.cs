/*
 * Shows gacha rewards one at a time, from a list handed to OpenResult. For the current entry,
 * SetResult picks a handler by id range. Equipment goes into the inventory at once and its model
 * is spawned under a spot; items and currencies only fill in labels. A click while the box
 * animation is still playing skips it. EnableCollider ends the reveal. A later click credits any
 * non-equipment reward, then CloseResult clears the spawned models and moves on to the next entry.
 * The collider's enabled state is the input gate shared by SetResult, OnClick, EnableCollider and
 * the bar tween.
 */
using UnityEngine;

public class GotchaResultUI : MonoBehaviour {

	/// <summary>
	/// Each member's ToString() is passed straight to Animation.Play and used as an index into
	/// boxAnimation, so the names must match the clip names.
	/// </summary>
	private enum BOX_ANIMATION {
		Light,
		Heavy,
		Heavy_S
	}

	/// <summary>
	/// SetBoxAnimation copies one of these into both fx tweens and resultEffect as their start
	/// delay, according to the chosen animation; Skip sets them to zero.
	/// </summary>
	public float lightFXDelay = 3.0f;
	public float heavyFXDelay = 2.8f;
	public float heavySFXDelay = 4.3f;

	public GameObject specialResult;
	public GameObject normalResult;

	public Animation boxAnimation;
	public SkinnedMeshRenderer boxBottomRenderer;
	public SkinnedMeshRenderer boxTopRenderer;
	
	/// <summary>
	/// SetBoxTexture indexes this array and loads the named texture from the UI bundle path.
	/// </summary>
	readonly string[] boxTexture = { "GatchaBox_0", "GatchaBox_1", "GatchaBox_2", "GatchaBox_3", "GatchaBox_4", "GatchaBox_5" };
	/// <summary>
	/// GetItemIcon returns entries from this array by fixed index.
	/// </summary>
	readonly string[] itemSprite = { "ico_big_bucks", "ico_big_coin", "ico_big_energy", "ico_big_giftpoint",
		"ico_big_item0", "ico_big_item1", "ico_big_item2", "ico_big_member", "ico_big_xp", "ico_pow", "ico_sethook", "ico_big_ring"
	};


	public UILabel itemName;
	public UILabel itemCountLabel;
	public UISprite itemIcon;

	public Transform rodSpot;
	public Transform lineSpot;
	public Transform lureSpot;
	public UILabel equipName;
	public UILabel getLabel;
	public TweenAlpha fxAlphaTween;
	public TweenScale fxScaleTween;
	public GameObject starSpot;
	public UISprite[] starSprites; // star

	public GameObject rodUpgradeFX;
	public GameObject lineUpgradeFX;

	public ParticleSystem[] particles;
	public UILabel celebLabel;
	public UILabel touchLabel;

	public EffectPlayer starEffect;
	public EffectPlayer resultEffect;

	public GameObject goNewCong;

	public UIProgressBar itemCountProgressBar;

	public UILabel labCount;

	public GameObject goLucky;

	public GameObject[] backLight;	// 0:일반 1:스폐셜
	/// <summary>
	/// SetBoxAnimation sets this to 0 or 1, and EnableCollider uses it to pick which backLight to
	/// turn on.
	/// </summary>
	int m_iBackLightIndex;

	bool m_bIsNew = false;
	bool m_bIsLucky = false;


	/// <summary>
	/// These are progress fractions in 0..1, computed by BarAniOn and animated by the tween in
	/// EnableCollider; bar_ani_on is cleared by SetResult and set again only by the rod and line
	/// handlers.
	/// </summary>
	float bar_value_from;
	float bar_value_to;

	bool bar_ani_on;


	/// <summary>
	/// The true argument makes this also collect tweeners on inactive children, so Skip can force
	/// every one of them to its end.
	/// </summary>
	void Awake(){

		tweeners = gameObject.GetComponentsInChildren(typeof(UITweener), true);

		celebLabel.text = RF2UI_Control.instance().m_UI_SystemFont.GetLogin(9);
		touchLabel.text = RF2UI_Control.instance().m_UI_SystemFont.GetLogin(10);
	}

	/// <summary>
	/// SetResult invokes this by name half a second after turning the collider off, so clicks in
	/// that window are ignored.
	/// </summary>
	private void SetAbleSkip(){
		this.GetComponent<Collider>().enabled = true;
	}

	EQUIP_TYPE currentGetEquip;

	BOX_ANIMATION currentBoxAnimation;

	/// <summary>
	/// These are filled from the current result entry; the category handlers later replace getName
	/// with a localized name.
	/// </summary>
	int getID = 0;
	int getCount = 0;
	string getName = string.Empty;
	long getrIndex = 0;

	VFX_LureParticle lureEffect;

	private void SetResult(){

		m_bIsNew = false;
		m_bIsLucky = false;

		getID = results.items [currentResultIndex].gacha_get_id;
		getCount = results.items [currentResultIndex].gacha_get_value;
		// Keeps only the text before the first '(' (for example "Name (x)" becomes "Name "); a
		// name with no '(' is kept whole.
		getName = results.items [currentResultIndex].gacha_get_name.Split ('(') [0];
		getrIndex = results.items [currentResultIndex].gacha_get_index;

		this.GetComponent<Collider>().enabled = false;
		Invoke("SetAbleSkip", 0.5f);

		bar_ani_on = false;
		goNewCong.SetActive(false);
		goLucky.SetActive(false);

		// Id ranges are below 200 rod, 200–299 line, 300–399 lure, 400–499 item, and 500–999
		// currency; for example 417 goes to SetResultByItem. Ids of 1000 or more match no branch.
		if(getID < 200){
			SetResultByRod();
		}else if(getID < 300){
			SetResultByLine();
		} else if(getID < 400){
			SetResultByLure();
		}else if(getID < 500){
			SetResultByItem();
		} else if(getID < 1000) {
			SetResultByCurrency();
		}
		
		this.gameObject.SetActive(true);
	}


	/// <summary>
	/// Float division; for example before 2, after 3, next 5 gives 0.4 to 0.6, and before 6 with
	/// next 5 is clamped to 1. The bar jumps to the start value now; the rise to the end value runs
	/// later in EnableCollider.
	/// </summary>
	void BarAniOn(float beforeCount, float afterCount, float nextCount)
	{
		bar_value_from = beforeCount / nextCount;
		bar_value_to = afterCount / nextCount;

		if (bar_value_from >= 1)
			bar_value_from = 1;

		if (bar_value_to >= 1)
			bar_value_to = 1;

		bar_ani_on = true;

		itemCountProgressBar.value = bar_value_from;
		
	}

	/// <summary>
	/// iTween sends a Vector2 whose x stays 0; only y carries the bar value.
	/// </summary>
	void ChangeBarValue(Vector2 barValue)
	{
		itemCountProgressBar.value = barValue.y;
	}

	/// <summary>
	/// Called when the bar tween finishes, so the next click is accepted only after the bar has
	/// finished filling.
	/// </summary>
	void OnEndChangeBarValue()
	{
		this.GetComponent<Collider>().enabled = true;
	}

	/// <summary>
	/// Shows the first starCount sprites and hides the rest; for example 3 with five sprites shows
	/// indices 0–2, and any count at or above the length shows them all.
	/// </summary>
	private void SetStars(int starCount) {
		for(int i=0; i<starSprites.Length; i++) {
			starSprites[i].gameObject.SetActive(i < starCount);
		}
	}
	
	/// <summary>
	/// IsExistRod and GetRodCurCountByID must run before AddRodByID, so that the "new" flag and the
	/// bar's start value reflect the state before this reward is added.
	/// </summary>
	private void SetResultByRod(){
		
		currentGetEquip = EQUIP_TYPE.ROD;

		SetGotchaBox();

		Inventory inventory = Player.Instance().Inventory;
		m_bIsNew = !inventory.IsExistRod(getID);

		int before_count = inventory.GetRodCurCountByID(getID);
		int after_count = 1;

		inventory.AddRodByID(getID, getrIndex, getCount);

		SetEnableEquipInfo(true);
		SetEnableItemInfo(false);

		RodData rodData = inventory.GetRodDataFromID(getID);

		after_count = rodData.CurCount;

		// The prefab is spawned under rodSpot, and its layer is set recursively so the camera that
		// draws rodSpot also draws the model.
		GameObject rodPrefab = AssetBundleMgr.LoadAsset<GameObject>("Assets/AB_Prefab/Rod_prefab/", rodData.abPrefabPath);
		GameObject go = NGUITools.AddChild(rodSpot.gameObject, rodPrefab);
		go.name = rodData.abPrefabPath;
		go.AddComponent<TempAniFramePause>();
		go.layer = rodSpot.gameObject.layer;

		NGUITools.SetChildLayer(go.transform, rodSpot.gameObject.layer);

		getName = RF2UI_Control.instance().m_UI_SystemFont.GetRodName(getID);
		equipName.text = getName;

		// int.Parse throws if the grade text is not a whole number.
		SetStars (int.Parse (RF2UI_Control.instance().m_UI_SystemFont.GetRodGrade(getID)));

		getLabel.text = RF2UI_Control.instance().m_SourceTextData.GetGotchaTime("GotchaGetRod");

		itemCountLabel.gameObject.SetActive (true);
		itemCountLabel.text = string.Format(RF2UI_Control.instance().m_SourceTextData.GetGotchaTime("GaeCount"), getCount);
		itemCountProgressBar.gameObject.SetActive (true);

		// The threshold for the current upgrade level gives the label text, for example "3 / 5",
		// and the bar's denominator.
		int nextCount = rodData.GetNextCount (rodData.UpgradeLevel); 

		labCount.text = after_count.ToString() + " / " + nextCount;

		BarAniOn (before_count, after_count, nextCount);

	}
	
	/// <summary>
	/// Same flow as the rod handler, with line inventory calls and prefab path.
	/// </summary>
	private void SetResultByLine() {

		currentGetEquip = EQUIP_TYPE.LINE;

		SetGotchaBox();
		SetEnableEquipInfo(true);
		SetEnableItemInfo(false);

		Inventory inventory = Player.Instance().Inventory;
		m_bIsNew = !inventory.IsExistLine(getID);

		int before_count = inventory.GetLineCurCountByID(getID);
		int after_count = 1;

		inventory.AddLineByID(getID, getrIndex, getCount);

		LineData lineData = inventory.GetLineDataFromID(getID);

		after_count = lineData.CurCount;

		GameObject linePrefab = AssetBundleMgr.LoadAsset<GameObject>("Assets/AB_Prefab/Fishline_prefab/", lineData.abPrefabPath);
		GameObject go = NGUITools.AddChild(lineSpot.gameObject, linePrefab);
		go.name = lineData.abPrefabPath;
		go.transform.parent = lineSpot;
		go.layer = lineSpot.gameObject.layer;

		NGUITools.SetChildLayer(go.transform, lineSpot.gameObject.layer);

		getName = RF2UI_Control.instance().m_UI_SystemFont.GetLineName(getID);
		equipName.text = getName;

		SetStars (int.Parse (RF2UI_Control.instance().m_UI_SystemFont.GetLineGrade(getID)));

		getLabel.text = RF2UI_Control.instance().m_SourceTextData.GetGotchaTime("GotchaGetLine");

		itemCountLabel.gameObject.SetActive (true);
		itemCountLabel.text = string.Format(RF2UI_Control.instance().m_SourceTextData.GetGotchaTime("GaeCount"), getCount);

		itemCountProgressBar.gameObject.SetActive (true);

		int nextCount = lineData.GetNextCount (lineData.UpgradeLevel);

		labCount.text = after_count.ToString() + " / " + nextCount;

		BarAniOn (before_count, after_count, nextCount);

	}

	/// <summary>
	/// Lures show no count bar. lureSpot is posed from the per-lure rotation, position and scale
	/// before spawning, so the child model inherits that pose.
	/// </summary>
	private void SetResultByLure() {

		currentGetEquip = EQUIP_TYPE.LURE;

		SetGotchaBox();
		SetEnableEquipInfo(true);
		SetEnableItemInfo(false);

		Inventory inventory = Player.Instance().Inventory;
		m_bIsNew = !inventory.IsExistLure(getID);
		inventory.AddLureByID(getID, getrIndex, getCount);

		LureData lureData = inventory.GetLureDataFromID(getID);

		lureSpot.localRotation = Quaternion.Euler(new Vector3(16.0f, 237.0f, lureData.lRotation));
		lureSpot.localPosition = lureData.lPosition;
		lureSpot.localScale = Vector3.one * lureData.lScale;

		GameObject lurePrefab = AssetBundleMgr.LoadAsset<GameObject>("Assets/AB_Prefab/Lure_prefab/", lureData.abPrefabPath);
		GameObject go = NGUITools.AddChild(lureSpot.gameObject, lurePrefab);
		go.name = lureData.abPrefabPath;
		go.layer = lureSpot.gameObject.layer;

		NGUITools.SetChildLayer(go.transform, lureSpot.gameObject.layer);

		// The lure's particle script and its sub-effects stay off while the box opens;
		// EnableCollider turns the script back on.
		lureEffect = go.GetComponent<VFX_LureParticle>();
		if(lureEffect != null) {
			lureEffect.enabled = false;
			lureEffect._isBattle = false;
			lureEffect._LureElectric_EFF.gameObject.SetActive(false);
			lureEffect._LureSmoke_EFF.gameObject.SetActive(false);
			lureEffect._LureSmokeSmall_EFF.gameObject.SetActive(false);
		}

		// Making the body kinematic without gravity keeps physics from moving the model away from
		// lureSpot.
		if(go.GetComponent<Rigidbody>() != null) {
			go.GetComponent<Rigidbody>().useGravity = false;
			go.GetComponent<Rigidbody>().isKinematic = true;
		}

		getName = RF2UI_Control.instance().m_UI_SystemFont.GetLureName(getID);
		equipName.text = getName;

		SetStars (int.Parse (RF2UI_Control.instance().m_UI_SystemFont.GetLureGrade(getID)));

		getLabel.text = RF2UI_Control.instance().m_SourceTextData.GetGotchaTime("GotchaGetLure");

		itemCountLabel.gameObject.SetActive (true);
		itemCountLabel.text = string.Format(RF2UI_Control.instance().m_SourceTextData.GetGotchaTime("GaeCount"), getCount);

		itemCountProgressBar.gameObject.SetActive (false);
	}

	/// <summary>
	/// Maps a reward id to an itemSprite name; any unmatched id gives an empty sprite name.
	/// </summary>
	string GetItemIcon(int iid) {
		if(iid == (int)ITEM_ID.ANTILEAK_10M) 
			return itemSprite[4];
		else if(iid == (int)ITEM_ID.ANTILEAK_30M)
			return itemSprite[5];
		else if(iid == (int)ITEM_ID.ANTILEAK_1H)
			return itemSprite[6];
		else if(iid == (int)ITEM_ID.FIXED_FRIENDSHIP_ITEM)
			return itemSprite[7];
		else if(iid == (int)ITEM_ID.PURPLE) 
			return itemSprite[1];
		else if(iid == (int)ITEM_ID.GOLD)
			return itemSprite[0];
		else if(iid == (int)ITEM_ID.BLUE)
			return itemSprite[2];
		else if(iid == (int)ITEM_ID.FRIENDSHIP)
			return itemSprite[3];
		else if(iid == (int)ITEM_ID.TEN_DEPE_RIG_POINT)
			return itemSprite[11];
		else if(iid == 417)
			return itemSprite[9];
		else if(iid == 418)
			return itemSprite[10];
		else
			return string.Empty;
	}

	/// <summary>
	/// Only labels are set here; the reward is credited in OnClick.
	/// </summary>
	private void SetResultByItem() {

		currentGetEquip = EQUIP_TYPE.NONE;

		SetGotchaBox();
		SetEnableEquipInfo(false);
		SetEnableItemInfo(true);

		itemCountProgressBar.gameObject.SetActive (false);

		itemIcon.spriteName = GetItemIcon(getID);
		itemIcon.MakePixelPerfect();

		// For this id the count is formatted into the name, and getCount becomes 1, so the count
		// label reads one; OnClick credits nothing for this id.
		if(getID == (int)ITEM_ID.FIXED_FRIENDSHIP_ITEM) {
			getName = string.Format(RF2UI_Control.instance().m_UI_SystemFont.GetConsumName(getID), getCount);
			getCount = 1;
		} else {
			getName = RF2UI_Control.instance().m_UI_SystemFont.GetConsumName(getID);
		}
		itemName.text = getName;

		itemCountLabel.text = string.Format(RF2UI_Control.instance().m_SourceTextData.GetGotchaTime("GaeCount"), getCount);

		if(getID == (int)ITEM_ID.ANTILEAK_10M || getID == (int)ITEM_ID.ANTILEAK_30M || getID == (int)ITEM_ID.ANTILEAK_1H) {
			getLabel.text = RF2UI_Control.instance().m_UI_SystemFont.GetReady_Prepare(3);
		} else if(getID == 417 || getID == 418 || getID == (int)ITEM_ID.FIXED_FRIENDSHIP_ITEM) {
			getLabel.text = RF2UI_Control.instance().m_UI_SystemFont.GetReady_Prepare(4);
		}

	}

	/// <summary>
	/// Unlike the other handlers, the count label shows the bare number without the count format
	/// text.
	/// </summary>
	private void SetResultByCurrency() {

		currentGetEquip = EQUIP_TYPE.NONE;

		SetGotchaBox();
		SetEnableEquipInfo(false);
		SetEnableItemInfo(true);

		itemCountProgressBar.gameObject.SetActive (false);

		itemIcon.spriteName = GetItemIcon(getID);
		itemIcon.MakePixelPerfect();

		if(getID == (int)ITEM_ID.PURPLE) {
			getName = RF2UI_Control.instance().m_UI_SystemFont.GetPlayerInfo(14);
			getLabel.text = RF2UI_Control.instance().m_SourceTextData.GetGotchaTime("GotchaGetCoin");
		}
		else if(getID == (int)ITEM_ID.GOLD) {
			getName = RF2UI_Control.instance().m_UI_SystemFont.GetPlayerInfo(13);
			getLabel.text = RF2UI_Control.instance().m_SourceTextData.GetGotchaTime("GotchaGetBucks");
		}
		else if(getID == (int)ITEM_ID.BLUE) {
			getName = RF2UI_Control.instance().m_UI_SystemFont.GetPlayerInfo(15);
			getLabel.text = RF2UI_Control.instance().m_SourceTextData.GetGotchaTime("GotchaGetEnergy");
		}
		else if(getID == (int)ITEM_ID.FRIENDSHIP) {
			getName = RF2UI_Control.instance().m_UI_SystemFont.GetPlayerInfo(20);
			getLabel.text = RF2UI_Control.instance().m_SourceTextData.GetGotchaTime("GotchaGetPP");
		} 
		else if(getID == (int)ITEM_ID.TEN_DEPE_RIG_POINT)
		{
			getName = RF2UI_Control.instance().m_UI_SystemFont.GetLocalString(10);
			getLabel.text = RF2UI_Control.instance().m_UI_SystemFont.GetLocalString(13);
		}

		itemName.text = getName;
		
		itemCountLabel.text = getCount.ToString();

	}
	

	/// <summary>
	/// Holds the batch being shown; CloseResult sets it to null after the last entry.
	/// </summary>
	GotchaResultInner results;
	int currentResultIndex = 0;

	/// <summary>
	/// When true, finishing the batch reopens the inbox panel and closes the gacha UI.
	/// </summary>
	bool isMail = false;
	bool enableSkip = true;

	public void OpenResult(GotchaResultInner results, bool isMail) {

		currentResultIndex = 0;
		this.results = results;

		this.isMail = isMail;

		enableSkip = true;

		SetResult();
	}



	bool bEquip = false;
	bool bPopup = false;
	/// <summary>
	/// Clears the spawned models and hides the result, then advances the index. If entries remain,
	/// it shows the next one and returns early, so the mail and tutorial steps run only after the
	/// last entry. A true bInit skips the tutorial step.
	/// </summary>
	public void CloseResult(bool bInit) {
		bEquip = false;
		bPopup = false;
		lureEffect = null;

		ClearChild(lureSpot);
		ClearChild(rodSpot);
		ClearChild(lineSpot);

		specialResult.SetActive(false);
		normalResult.SetActive(false);
		this.gameObject.SetActive(false);

		backLight[0].SetActive(false);
		backLight[1].SetActive(false);

		if(results != null) {
			currentResultIndex++;
			if(results.items.Count > currentResultIndex) {
				SetResult();
				return;
			} else {
				results = null;
			}
		}

		if(isMail) {
			isMail = false;
			RF2UI_Control.instance().firend_Manager.ShowInBox_Panel(true);
			GotchaUI.Instance.CloseGotchaUI();
		}

		if(bInit == false) {
			if(TutorialMgr.Instance().IsPlayingTutorial((int)TutorialFunction.GOTCHA)) {
				TutorialMgr.Instance().NextStep();
			}
		}
	}



	private void SetEnableEquipInfo(bool value) {
		this.starSpot.SetActive(value);
		this.equipName.gameObject.SetActive(value);
	}

	private void SetEnableItemInfo(bool value) {
		this.itemName.gameObject.SetActive(value);
		this.itemCountLabel.gameObject.SetActive(value);
		this.itemIcon.transform.parent.gameObject.SetActive(value);
	}

	/// <summary>
	/// Both box halves get the same texture; reading .material gives each renderer its own material
	/// instance.
	/// </summary>
	void SetBoxTexture(int index) {
		Texture2D texture = AssetBundleMgr.LoadAsset<Texture2D>("Assets/AB_Prefab/UI/", boxTexture[index]);

		boxBottomRenderer.material.mainTexture = texture;
		boxTopRenderer.material.mainTexture = texture;
	}

	/// <summary>
	/// Always destroys child 0, so the loop ends only because NGUITools.Destroy detaches the child
	/// at once, which lowers childCount.
	/// </summary>
	public static void ClearChild(Transform trans) {
		while(trans.childCount > 0) {
			NGUITools.Destroy(trans.GetChild(0).gameObject);
		}
	}


	/// <summary>
	/// Light and Heavy differ only in fx delay and both show normalResult; Heavy_S shows
	/// specialResult and selects the second backlight. resultEffect is kept in step with the alpha
	/// tween's delay.
	/// </summary>
	private void SetBoxAnimation(BOX_ANIMATION anim) {

		currentBoxAnimation = anim;
		enableSkip = true;

		boxAnimation.Play( anim.ToString() );
		
		switch(anim) {

		case BOX_ANIMATION.Light: //일반
			
			fxAlphaTween.delay = lightFXDelay;
			fxScaleTween.delay = lightFXDelay;
			
			specialResult.SetActive (false);
			normalResult.SetActive (true);

			m_iBackLightIndex = 0;

			break;
		case BOX_ANIMATION.Heavy:
			
			fxAlphaTween.delay = heavyFXDelay;
			fxScaleTween.delay = heavyFXDelay;
			
			specialResult.SetActive (false);
			normalResult.SetActive (true);

			m_iBackLightIndex = 0;

			break;
		case BOX_ANIMATION.Heavy_S: //스폐셜
			
			fxAlphaTween.delay = heavySFXDelay;
			fxScaleTween.delay = heavySFXDelay;
			
			specialResult.SetActive (true);
			normalResult.SetActive (false);

			m_iBackLightIndex = 1;
			
			break;
		} 
		
		resultEffect.delay = fxAlphaTween.delay;
		

	}

	/// <summary>
	/// PRESENTPOINT gets texture 0 with Light. The normal, special and ring types get textures 1, 2
	/// and 3, all with Heavy_S. Any other type leaves the box and currentBoxAnimation as they were.
	/// </summary>
	void SetGotchaBox() {
		if(GotchaUI.Instance.currentGotchaType == GotchaUI.GOTCHA_TYPE.PRESENTPOINT) {

			SetBoxTexture(0);
			SetBoxAnimation(BOX_ANIMATION.Light);

		} else if(GotchaUI.Instance.currentGotchaType == GotchaUI.GOTCHA_TYPE.NORMAL || GotchaUI.Instance.currentGotchaType == GotchaUI.GOTCHA_TYPE.NORMAL10) {

			SetBoxTexture(1);
			SetBoxAnimation(BOX_ANIMATION.Heavy_S);

		} else if(GotchaUI.Instance.currentGotchaType == GotchaUI.GOTCHA_TYPE.SPECIAL || GotchaUI.Instance.currentGotchaType == GotchaUI.GOTCHA_TYPE.SPECIAL5) {

			SetBoxTexture(2);
			SetBoxAnimation(BOX_ANIMATION.Heavy_S);

		} else if(GotchaUI.Instance.currentGotchaType == GotchaUI.GOTCHA_TYPE.NORMALRING || GotchaUI.Instance.currentGotchaType == GotchaUI.GOTCHA_TYPE.SPECIALRING) {

			SetBoxTexture(3);
			SetBoxAnimation(BOX_ANIMATION.Heavy_S);

		}
		
	}

	
	
	/// <summary>
	/// The stat is read before and after Upgrade, and both values go into the popup text; lures and
	/// non-equipment show no popup but still set bPopup.
	/// </summary>
	public void SetUpgradePopup() {

		switch(currentGetEquip) {

		case EQUIP_TYPE.ROD: {

			RodData rodData = Player.Instance().Inventory.GetRodDataFromID(getID);
			int currentPower = (int)rodData.power;
			
			rodData.Upgrade();
			
			int endPower = (int)rodData.power;
			string msg = string.Format(PopupManager.Instance().GetPopupMessage(113), getName, currentPower, endPower);
			RF2UI_Control.instance().popup_control.ShowGeneralPopup(RF2UI_Popup_Control.PopupType.PB_OK, msg, 0);
		} break;
		case EQUIP_TYPE.LINE: {
			LineData lineData = Player.Instance().Inventory.GetLineDataFromID(getID);

			float currentTension = (float)lineData.tension;

			lineData.Upgrade();


			// 값 달라졌으니까 변경해주고...
			float endTension = (float)lineData.tension;
			string msg = string.Format(PopupManager.Instance().GetPopupMessage(115), getName, currentTension, endTension);
			RF2UI_Control.instance().popup_control.ShowGeneralPopup(RF2UI_Popup_Control.PopupType.PB_OK, msg, 0);
		} break;
		}

		bPopup = true;
	}

	/// <summary>
	/// Setting normalizedTime to 1, then Play and Sample, applies the clip's final pose before
	/// Stop. All cached tweens are then forced to their end, and the fx tweens replay from the
	/// start with no delay so the result effect appears at once.
	/// </summary>
	void Skip() {

		boxAnimation[ currentBoxAnimation.ToString() ].normalizedTime = 1.0f;
		boxAnimation.Play( currentBoxAnimation.ToString() );
		boxAnimation.Sample();
		boxAnimation.Stop();

		for(int i=0; i<particles.Length; i++) {
			particles[i].Stop();
		}

		SoundManager.Instance().StopSnd();

		starEffect.Cancel = true;
		for(int i=0; i<tweeners.Length; i++) {
			((UITweener)tweeners[i]).tweenFactor = 1;
		}

		fxAlphaTween.delay = 0;
		fxScaleTween.delay = 0;
		resultEffect.delay = fxAlphaTween.delay;
		fxAlphaTween.ResetToBeginning();
		fxAlphaTween.Play();
		fxScaleTween.ResetToBeginning();
		fxScaleTween.Play();
		resultEffect.PlayNow();
	}

	/// <summary>
	/// The collider goes off first so repeated clicks are ignored until something turns it back on.
	/// Equipment needs no crediting because it was added to the inventory when shown.
	/// </summary>
	void OnClick() {
		
		this.GetComponent<Collider>().enabled = false;

		if(boxAnimation.isPlaying && enableSkip) {
			Skip();
			return;
		}

		switch(currentGetEquip) {
		case EQUIP_TYPE.ROD:
		case EQUIP_TYPE.LINE:
		case EQUIP_TYPE.LURE:
			break;
		default:
		
			if(getID == (int)ITEM_ID.PURPLE) {
				Player player = Player.Instance();
				player.Coins = player.Coins + getCount;
				
			} else if(getID == (int)ITEM_ID.GOLD) {
				Player player = Player.Instance();
				player.Bucks = player.Bucks + getCount;
				
			} else if(getID == (int)ITEM_ID.BLUE) {
				Player player = Player.Instance();
				player.Energy = player.Energy + getCount;

			} else if(getID == (int)ITEM_ID.FRIENDSHIP) {
				// The new total is passed to the friend manager, and the gacha UI's present-point
				// display is refreshed.
				int temp = (int)Player.Instance().FriendPoint + getCount;
				RF2UI_Control.instance().firend_Manager.SetFriendship_Point(temp);
				GotchaUI.Instance.SetPresentPoint();

			} else if(getID == 417) 
			{
				Player player = Player.Instance();
				player.QuickItemCount417 = player.QuickItemCount417 + getCount;
			} 
			else if (getID == 418) 
			{
				Player player = Player.Instance();
				player.QuickItemCount418 = player.QuickItemCount418 + getCount;
			}
			else if(getID == (int)ITEM_ID.FIXED_FRIENDSHIP_ITEM)
			{
				//아무것도안함
			}
			else {
				// Item ids not matched above, for example the antileak items, go to the inventory.
				Player.Instance().Inventory.AddItemByID(getID, getCount);
			}

			break;

		}

		CloseResult(false);
	}

	private Component[] tweeners;


	/// <summary>
	/// Ends the reveal: it shows the backlight and turns skip off, so the next click collects the
	/// reward. It clears GotchaUI's waitPacket. It then re-enables the collider, after the 0.15 s
	/// bar tween if a bar animation is pending, otherwise at once.
	/// </summary>
	public void EnableCollider() {

		backLight[m_iBackLightIndex].SetActive(true);

		enableSkip = false;
		GotchaUI.Instance.waitPacket = false;

		switch(currentGetEquip) {
			case EQUIP_TYPE.LURE: {
				if(lureEffect != null) {
					lureEffect.enabled = true;
				}
				break; }
		}

		if(bar_ani_on)
		{
			iTween.ValueTo
				(
					gameObject, 
					iTween.Hash
					(
						"from", new Vector2(0, bar_value_from), 
						"to", new Vector2(0, bar_value_to),
						"time", 0.15f,
						" delay", 0.1f,
						"onupdate", "ChangeBarValue",
						"oncomplete", "OnEndChangeBarValue"
					)
				);
		}
		else {this.GetComponent<Collider>().enabled = true;}

		goNewCong.SetActive(m_bIsNew);
		goLucky.SetActive(m_bIsLucky);

	}

	private enum EQUIP_TYPE {
		NONE,
		ROD,
		LINE,
		LURE
	}

	/// <summary>
	/// The equip request is sent only when a popup was shown, bEquip is set and the answer is yes;
	/// slots 0, 1 and 2 are rod, line and lure. CloseResult runs in every case.
	/// </summary>
	public void OnYes(bool bYes) {
		
		if(bPopup && bEquip && bYes) {
			switch(currentGetEquip) {
			case EQUIP_TYPE.ROD:
				{
					RF2UI_Control.instance().facebook_json.Equip_change( 0,
					                                                     Player.Instance().Inventory.GetRodDataFromID(getID).longIndex);
					
				} break;
			case EQUIP_TYPE.LINE:
				{
					RF2UI_Control.instance().facebook_json.Equip_change( 1,
					                                                     Player.Instance().Inventory.GetLineDataFromID(getID).longIndex);
					
				} break;
			case EQUIP_TYPE.LURE:
				{
					RF2UI_Control.instance().facebook_json.Equip_change( 2,
					                                                     Player.Instance().Inventory.GetLureDataFromID(getID).longIndex);
					
				} break;
			}
		}

		CloseResult(false);
	}
}
