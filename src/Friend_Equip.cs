/*
 * Shows a popup with another user's equipped rod, line, lure and reel. ShowUserEquip records the
 * target on the Player singleton, sends request 7304 and activates this object with the popup
 * still hidden. OnReceiveUserEquip keeps the response, and on ret 1 ChangeData spawns each item
 * under its anchor and reveals the popup. OnClickClose destroys the spawned items and hides
 * everything, and checkBackKey lets a back-key handler close the view and reports whether it did.
 */
using UnityEngine;

public class Friend_Equip : MonoBehaviour
{
	int m_iSelectRod = -1;
	int m_iSelectLine = -1;
	int m_iSelectLure = -1;

	/// <summary>
	/// Latest 7304 response, read by every Create method, so those methods need a successful reply
	/// first.
	/// </summary>
	Result_7304 userEquipData;

	//------------------------------------------------------------------------------
	//		291번 아쿠아리움이랑 동일하게 쓰기 위해 변수 선언
	//------------------------------------------------------------------------------
	public GameObject goPopup;

	public Transform trf_Rod_Point;
	public Transform trf_Line_Point;
	public Transform trf_Lure_Point;
	public GameObject[] reel_grp;

	public UILabel Label_UserNickName;
	public UILabel Label_RodName;
	public UILabel Label_LineName;
	public UILabel Label_LureName;
	public UILabel Label_ReelName;
	public UILabel labRodStar;
	public UILabel labLinStar;
	public UILabel labLureStar;

	
    /// <summary>
    /// One local position for the lure anchor per lure, indexed by the number at the start of the
    /// lure prefab's name. There are 37 entries, so valid indices are 0 to 36.
    /// </summary>
    Vector3[] vLurePos = new Vector3[] {
		new Vector3(-30.19688f, -16.00569f, -46.64729f),
		new Vector3(-24.65317f, -15.45129f, -46.64729f),
		new Vector3(-35.74057f, -22.65811f, -46.64729f),
		new Vector3(-32.41435f, -13.78819f, -46.64729f),
		new Vector3(-34.07744f, -15.45128f, -46.64729f),
		new Vector3(-31.85997f, -14.34254f, -46.64729f),
		new Vector3(-31.85997f, -14.34254f, -46.64729f),
		new Vector3(-24.65315f, -11.57069f, -46.64729f),
		new Vector3(-32.9687f, -15.45129f, -46.64729f),
		new Vector3(-36.29492f, -18.77753f, -46.64729f),
		new Vector3(-34.07747f, -16.00566f, -46.64729f),
		new Vector3(-34.07747f, -16.00566f, -46.64729f),
		new Vector3(-24.65317f, -10.46198f, -46.64729f),
		new Vector3(-31.85999f, -16.00569f, -46.64729f),
		new Vector3(-35.1862f, -18.22318f, -46.64729f),
		new Vector3(-33.5231f, -13.2339f, -46.64729f),
		new Vector3(-33.5231f, -13.2339f, -46.64729f),
		new Vector3(-31.30562f, -13.78827f, -46.64729f),
		new Vector3(-34.07747f, -14.34265f, -46.64729f),
		new Vector3(-38.51244f, -22.6582f, -46.64729f),
		new Vector3(-26.31628f, -13.23392f, -46.64729f),
		new Vector3(-32.96873f, -16.00578f, -46.64729f),
		new Vector3(-32.96873f, -16.00578f, -46.64729f),
		new Vector3(-32.96873f, -16.00578f, -46.64729f),
		new Vector3(-36.29497f, -22.6582f, -46.64729f),
		new Vector3(-35.18625f, -15.4514f, -46.64729f),
		new Vector3(-25.2076f, -14.34267f, -46.64729f),
		new Vector3(-30.7513f, -15.45142f, -46.64729f),
		new Vector3(-32.41443f, -16.56017f, -46.64729f),
		new Vector3(-35.18628f, -18.77766f, -46.64729f),
		new Vector3(-37.40376f, -19.88641f, -46.64729f),
		new Vector3(-34.07756f, -17.11456f, -46.64729f),
		new Vector3(-31.30571f, -14.89711f, -46.64729f),
		new Vector3(-24.65326f, -13.23402f, -46.64729f),
		new Vector3(-31.86008f, -18.22334f, -46.64729f),
		new Vector3(-5.804688f, 8.94075f, -46.64729f),
		new Vector3(-25.20763f, -15.45151f, -46.64729f),
	};




	/// <summary>
	/// 친구 장비 확인 버튼을 누르면--친구 상세 등록 필요
	/// 친구닉네임으로 아쿠아 페이지로 넘어가도록 정보 등록 및 로드 처리
	/// </summary>
	/// <param name="nickName">Nick name. 셔틀받은 닉네임</param>
	/// <param name="viewUserIndex">View user index-친구의 인덱스</param>
	public void ShowUserEquip(string nickName, int viewUserIndex)
	{
		// The popup stays hidden until ChangeData runs after a successful reply.
		goPopup.SetActive(false);

		Player.Instance().EquipCheckNickName = nickName;
		Player.Instance().EquipCheckUserIndex = viewUserIndex;

		RF2UI_Control.instance().facebook_json.SetJsonData(7304, true, OnReceiveUserEquip);

		this.gameObject.SetActive(true);
	}

	//7304번 응답 결과를 받는 콜백
	void OnReceiveUserEquip(string wwwdata)
	{
		// Any ret other than 1 leaves the popup hidden.
		if (userEquipData != null)
		{
			userEquipData = null;
		}

		userEquipData = JsonFx.Json.JsonReader.Deserialize<Result_7304>(wwwdata);
		if (userEquipData.ret == 1)
		{
			ChangeData();
		}
		else
		{
		}

	}

	/// <summary>
	/// The name comes from Player.EquipCheckNickName, set in ShowUserEquip, and is wrapped in NGUI
	/// colour markup.
	/// </summary>
	public void ChangeData()
	{
		//수신한 데이터로 닉네임에 장비착용을 반영한 후 장착해서 보여준다
		CreateRodPrf();
		CreateLinePrf();
		CreateLurePrf();
		CreateReelPrf();
		
		Label_UserNickName.text = "[92EE41FF]" + Player.Instance().EquipCheckNickName + "[-]  LV " + userEquipData.data.userLv;
		goPopup.SetActive(true);
	}
	//------------------------------------------------------------------------------
	//		장착품 아이템
	//------------------------------------------------------------------------------
	public void CreateRodPrf()
	{
		// Old children are destroyed first, so reopening replaces the model instead of stacking
		// another. The local transform is then reset and the anchor's layer is applied to the
		// whole prefab.
		RodData itemData = Player.Instance().Inventory.GetRodDataFromID(userEquipData.data.rodID);
		NGUITools.DestroyChildren(trf_Rod_Point);
		GameObject pItem = AssetBundleMgr.LoadABPrefab("Assets/AB_Prefab/Rod_prefab/", itemData.abPrefabPath);
		pItem.AddComponent<TempAniFramePause>();
		pItem.transform.parent = trf_Rod_Point;
		pItem.transform.localPosition = Vector3.zero;
		pItem.transform.localRotation = Quaternion.identity;
		pItem.transform.localScale = Vector3.one;
		NGUITools.SetLayer(pItem,trf_Rod_Point.gameObject.layer);	

		Label_RodName.text = itemData.RodName_lang + "  [FFF180FF]LV" + userEquipData.data.rodLv + "[-]";
		labRodStar.text = itemData.RodGrade.ToString();
	}
	
	public void CreateLinePrf()
	{
		LineData itemData = Player.Instance().Inventory.GetLineDataFromID(userEquipData.data.lineID);
		NGUITools.DestroyChildren(trf_Line_Point);
		GameObject pItem = AssetBundleMgr.LoadABPrefab("Assets/AB_Prefab/Fishline_prefab/", itemData.abPrefabPath);
		pItem.transform.parent = trf_Line_Point;
		pItem.transform.localPosition = Vector3.zero;
		pItem.transform.localRotation = Quaternion.identity;
		pItem.transform.localScale = Vector3.one;
		NGUITools.SetLayer(pItem,trf_Line_Point.gameObject.layer);	

		Label_LineName.text = itemData.LineName_lang + "  [FFF180FF]LV" + userEquipData.data.lineLv + "[-]";
		labLinStar.text = itemData.LineGrade.ToString();
	}
	
	public void CreateLurePrf()
	{
		LureData itemData = Player.Instance().Inventory.GetLureDataFromID(userEquipData.data.lureID);
		NGUITools.DestroyChildren(trf_Lure_Point);
		GameObject pItem = AssetBundleMgr.LoadABPrefab("Assets/AB_Prefab/Lure_prefab/", itemData.abPrefabPath);
		pItem.transform.parent = trf_Lure_Point;
		pItem.transform.localPosition = Vector3.zero;
		pItem.transform.localRotation = Quaternion.identity;
		pItem.transform.localScale = Vector3.one;
		NGUITools.SetLayer(pItem,trf_Lure_Point.gameObject.layer);

		// Gravity is switched off first because Object.Destroy takes effect only at the end of the
		// frame. The Rigidbody and CapsuleCollider are then removed so the display model stays
		// still.
		pItem.GetComponent<Rigidbody>().useGravity = false;
		Object.Destroy(pItem.GetComponent<Rigidbody>());
		Object.Destroy(pItem.GetComponent<CapsuleCollider>());

		// Example: a prefab named "12_..." gives index 12. int.Parse throws if the part before the
		// first underscore is not a number.
		string[] arrStr = pItem.name.Split('_');
		int index = int.Parse(arrStr[0].ToString());
		trf_Lure_Point.localPosition = vLurePos[index];

		Label_LureName.text = itemData.LureName_lang;
		labLureStar.text = itemData.LureGrade.ToString();
	}
	
	public void CreateReelPrf()
	{
		// Reel ids are offset by 800: reelID 803 gives index 3, which activates only reel_grp[3].
		// An index outside the array hides every reel.
		int index = userEquipData.data.reelID - 800;
		for (int i=0; i<reel_grp.Length; i++)
		{
			reel_grp[i].SetActive((index == i) ? true : false);
		}

		Label_ReelName.text = RF2UI_Control.instance().m_UI_SystemFont.getReelName(index + 800);
	}
	//------------------------------------------------------------------------------
	//------------------------------------------------------------------------------
	public void OnClickClose()
	{
		NGUITools.DestroyChildren(trf_Rod_Point);
		NGUITools.DestroyChildren(trf_Line_Point);
		NGUITools.DestroyChildren(trf_Lure_Point);
		goPopup.SetActive(false);

		this.gameObject.SetActive(false);
	}

	/// <summary>
	/// Returns true when this view was open and handled the key. With the popup up it fully closes;
	/// otherwise it only deactivates this object, keeping any spawned children.
	/// </summary>
	public bool checkBackKey()
	{
		if (this.gameObject.activeSelf)
		{
			if (goPopup.activeSelf)
			{
				OnClickClose();
			}
			else
			{
				this.gameObject.SetActive(false);
			}

			return true;
		}

		return false;
	}

	//친구 장비 페이지에서 아쿠아리움 방문하기
	public void OnClickAqua()
	{
		// Closes first, then opens the aquarium of the target stored by ShowUserEquip.
		OnClickClose();
		AquariumUI.Instance.OpenUserAquarium(Player.Instance().EquipCheckNickName, Player.Instance().EquipCheckUserIndex);
	}
}
