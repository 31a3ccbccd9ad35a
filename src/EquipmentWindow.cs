/*
 * Shows the player's equipped rod, line and lure as 3D preview models with their durability or
 * quantity, warning markers, the selected reel skin and the combined repair cost. It also routes
 * button clicks to repair, inventory and coin recharge. Start fills the titles and calls
 * ChangeData, which rebuilds each preview only when the equipped item id changed and then
 * refreshes the labels and markers. ChangeData stores the repair total in mCoinValue, which
 * OnClickBTN_AllRepair reads, so it has to run before a repair click.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class EquipmentWindow : MonoBehaviour
{
    /// <summary>
    /// Id of the model currently shown on each anchor; -1 means nothing has been loaded yet, so the
    /// first call always loads.
    /// </summary>
    private int m_iSelectRod     = -1;
    private int m_iSelectLine    = -1;
    private int m_iSelectLure    = -1;

    public Transform trf_Rod_Point;
    public Transform trf_Line_Point;
    public Transform trf_Lure_Point;
    public Transform trRapairAllBtn;

    public GameObject[] reel_grp;
    public UILabel Label_Rod;
    public UILabel Label_Line;
    public UILabel Label_Lure;
    
    public UILabel Label_Coin_Cost;

    public UILabel Label_Title_Equip;
    public UILabel Label_Title_Repair;
    public UILabel Label_My_Coin;

    public GameObject red_rod;
    public GameObject red_line;
    public GameObject red_lure;
    public UIPlayTween BTN_arrow_Sprite;     //TweenObject

    void Start()
    {
        Label_Title_Equip.text =  RF2UI_Control.instance().m_SourceTextData.Get_EquipTxt(0);
        Label_Title_Repair.text =  RF2UI_Control.instance().m_SourceTextData.Get_EquipTxt(1);    
        
        ChangeData();
        SetPreView();
    }

    void Update()
    {
        // The label is rewritten only when the truncated coin count changes.
        if (m_iMyCoin != (int)Player.Instance().Coins)
        {
            m_iMyCoin = (int)Player.Instance().Coins;
            Label_My_Coin.text = m_iMyCoin.ToString();
        }
    }

    public void CreateRodPrf()
    {
        RodData rodData = Player.Instance().Inventory.GetEquipRodData();

        // A matching id means the shown model is current, so nothing is reloaded.
        if (m_iSelectRod != (int)rodData.id)
        {
            // Expects the anchor to already hold a model. Destroy is deferred to the end of the
            // frame, so the old and new models coexist briefly.
            Destroy(trf_Rod_Point.GetChild(0).gameObject);

            m_iSelectRod = (int)rodData.id;
			GameObject gameObject = AssetBundleMgr.LoadABPrefab("Assets/AB_Prefab/Rod_prefab/", rodData.abPrefabPath);
			gameObject.AddComponent<TempAniFramePause>();

			gameObject.transform.parent = trf_Rod_Point;
			gameObject.transform.localPosition = Vector3.zero;
			gameObject.transform.localRotation = Quaternion.identity;
			gameObject.transform.localScale = Vector3.one;

			// Gives the whole model the anchor's layer, since Unity cameras cull by each object's
			// own layer and children do not inherit it.
			SetLayerRecursively(gameObject, trf_Rod_Point.gameObject.layer);
        }
    } // end CreateRodPrf

    public void CreateLinePrf()
    {
        LineData lineData = Player.Instance().Inventory.GetEquipLineData();

        if (m_iSelectLine != (int)lineData.id)
        {
            Destroy(trf_Line_Point.GetChild(0).gameObject);

            m_iSelectLine = (int)lineData.id;
			var gameObject = AssetBundleMgr.LoadABPrefab("Assets/AB_Prefab/Fishline_prefab/", lineData.abPrefabPath);
			gameObject.transform.parent = trf_Line_Point;
			gameObject.transform.localPosition = Vector3.zero;
			gameObject.transform.localRotation = Quaternion.identity;
			gameObject.transform.localScale = Vector3.one;

			SetLayerRecursively(gameObject, trf_Line_Point.gameObject.layer);
        }
    } // end CreateLinePrf
    
    /// <summary>
    /// Local positions for the lure anchor, indexed by the number at the start of the lure model's
    /// name; there are 37 entries (0 to 36), and all share the same Z.
    /// </summary>
    private Vector3[] vLurePos = 
            {
                new Vector3(-30.19688f, -16.00569f, -46.64729f), // 0 농어 류
                new Vector3(-24.65317f, -15.45129f, -46.64729f), // 1 도다리
                new Vector3(-35.74057f, -22.65811f, -46.64729f), // 2 령치어 
                new Vector3(-32.41435f, -13.78819f, -46.64729f), // 3 대구 
                new Vector3(-34.07744f, -15.45128f, -46.64729f), // 4 대서양 연어
                new Vector3(-31.85997f, -14.34254f, -46.64729f), // 5 동갈치
                new Vector3(-31.85997f, -14.34254f, -46.64729f), // 6 리치 
                new Vector3(-24.65315f, -11.57069f, -46.64729f), // 7 망상어
                new Vector3(-32.9687f , -15.45129f, -46.64729f), // 8 명태 
                new Vector3(-36.29492f, -18.77753f, -46.64729f), // 9 바라쿠다
                new Vector3(-34.07747f, -16.00566f, -46.64729f), // 10 바리아리
                new Vector3(-34.07747f, -16.00566f, -46.64729f), // 11 박스피쉬
                new Vector3(-24.65317f, -10.46198f, -46.64729f), // 12 방어 
                new Vector3(-31.85999f, -16.00569f, -46.64729f), // 13 백로치
                new Vector3(-35.1862f , -18.22318f, -46.64729f), // 14 블루마린
                new Vector3(-33.5231f , -13.2339f , -46.64729f), // 15 새우
                new Vector3(-33.5231f , -13.2339f , -46.64729f), // 16 송어
                new Vector3(-31.30562f, -13.78827f, -46.64729f), // 17 쏘가리
                new Vector3(-34.07747f, -14.34265f, -46.64729f), // 18 알락숭어
                new Vector3(-38.51244f, -22.6582f , -46.64729f), // 19 앨버트로스
                new Vector3(-26.31628f, -13.23392f, -46.64729f), // 20 여치 
                new Vector3(-32.96873f, -16.00578f, -46.64729f), // 21 참돔
                new Vector3(-32.96873f, -16.00578f, -46.64729f), // 22 청어
                new Vector3(-32.96873f, -16.00578f, -46.64729f), // 23 피라미
                new Vector3(-36.29497f, -22.6582f , -46.64729f), // 24 피쉬가루
                new Vector3(-35.18625f, -15.4514f , -46.64729f), // 25 학꽁치
                new Vector3(-25.2076f , -14.34267f, -46.64729f), // 26 호박돔
                new Vector3(-30.7513f , -15.45142f, -46.64729f), // 27 홍치어
                new Vector3(-32.41443f, -16.56017f, -46.64729f), // 28 황돔
                new Vector3(-35.18628f, -18.77766f, -46.64729f), // 29 화살표
                new Vector3(-37.40376f, -19.88641f, -46.64729f), // 30 시그마도
                new Vector3(-34.07756f, -17.11456f, -46.64729f),  // 31 잿방어
                new Vector3(-31.30571f, -14.89711f, -46.64729f),  // 32 전갱이
                new Vector3(-24.65326f, -13.23402f, -46.64729f),  // 33 장치
                new Vector3(-31.86008f, -18.22334f, -46.64729f),  // 34 도미
                new Vector3(-5.804688f, 8.94075f,   -46.64729f),  // 35 루미퍼크
                new Vector3(-25.20763f, -15.45151f, -46.64729f)   // 36 민어
            };

    public void CreateLurePrf()
    {
        LureData lureData = Player.Instance().Inventory.GetEquipLureData();

        // With no lure equipped the preview is cleared, but m_iSelectLure keeps its old id, which
        // is why the reload test below also checks for an empty anchor.
        if (lureData == null)
        {
            if (trf_Lure_Point.childCount > 0)
            {
                Destroy(trf_Lure_Point.GetChild(0).gameObject);               
            }
        }
        else
        {
            // Reloads when the id changed or the anchor is empty, so re-equipping the same lure
            // after a period with none still rebuilds the model.
            if (m_iSelectLure != (int)lureData.id || trf_Lure_Point.childCount == 0)
            {
                if (trf_Lure_Point.childCount > 0)
                {
                    Destroy(trf_Lure_Point.GetChild(0).gameObject);
                }

                m_iSelectLure = (int)lureData.id;
				var gameObject = AssetBundleMgr.LoadABPrefab("Assets/AB_Prefab/Lure_prefab/", lureData.abPrefabPath);

				gameObject.transform.parent = trf_Lure_Point;
				gameObject.transform.localPosition = Vector3.zero;
				gameObject.transform.localRotation = Quaternion.identity;
				gameObject.transform.localScale = Vector3.one;

				SetLayerRecursively(gameObject, trf_Lure_Point.gameObject.layer);
                
				// Physics components are stripped so the preview lure neither falls nor collides;
				// gravity is turned off first because Destroy only takes effect at frame end.
				gameObject.GetComponent<Rigidbody>().useGravity = false;
				Destroy(gameObject.GetComponent<Rigidbody>());
				Destroy(gameObject.GetComponent<CapsuleCollider>());

                // The text before the first underscore must be an integer from 0 to 36, so a name
                // such as 12_x moves the anchor to vLurePos[12]. A non-numeric prefix makes the
                // parse throw, and a larger number is out of range.
                string[] cutName = gameObject.name.Split('_');
				int lid = int.Parse (cutName[0].ToString());
                // The anchor is moved rather than the lure, which stays at the anchor's local
                // origin.
                trf_Lure_Point.localPosition = vLurePos[lid];
            }
            else if (trf_Lure_Point.childCount > 0)
            {
                // For a lure that is already loaded, any drift in its local transform is undone
                // and the anchor position is reapplied from its name.
                if (trf_Lure_Point.GetChild(0).localPosition != Vector3.zero)
                {
                    trf_Lure_Point.GetChild(0).localPosition = Vector3.zero;
                    trf_Lure_Point.GetChild(0).localRotation = Quaternion.identity;
                    trf_Lure_Point.GetChild(0).localScale = Vector3.one;
                }

                string[] cutName = trf_Lure_Point.GetChild(0).name.Split('_');
                int lid = Int32.Parse(cutName[0].ToString());
                trf_Lure_Point.localPosition = vLurePos [lid];
            }
        }
    } // end CreateLurePrf


    /// <summary>
    /// 레이어를 모든자식에게 적용
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="newLayer"></param>
    void SetLayerRecursively( GameObject obj, int newLayer ) 
    {
		// Depth-first: each node takes the layer before its children are visited, and a null
		// object ends that branch.
		if( null == obj )
		{
			return;
		}

		obj.layer = newLayer;
		
        foreach( Transform child in obj.transform ) 
        {
			if( null == child )
			{
				continue;
			}
			
			SetLayerRecursively( child.gameObject, newLayer );
		}
	} //end SetLayerRecursively
    
    // 장착 정보를 모델et에 적용
    int m_iMyCoin;
	public void ChangeData()
    {
		CreateRodPrf();
		CreateLinePrf();
		CreateLurePrf();


        var rodData  = Player.Instance().Inventory.GetEquipRodData();
        var lineData = Player.Instance().Inventory.GetEquipLineData();
        var lureData = Player.Instance().Inventory.GetEquipLureData();
        
        // Current duration is truncated to an integer while the maximum is printed as stored, so
        // 47.8 and 100 show as 47/100. Rod and line data are used without a null check, unlike the
        // lure.
        Label_Rod.text  = (int)rodData.CurDuration + "/" + rodData.CurMaxDuration;
        Label_Line.text = (int)lineData.CurDuration + "/" + lineData.CurMaxDuration;
                

        int repairLow;
        // A missing lure hides the count and shows the warning marker.
        if (lureData == null)
        {
            Label_Lure.gameObject.SetActive(false);
            red_lure.SetActive(true);
        }
        else
        {
            Label_Lure.gameObject.SetActive(true);
            int value = lureData.Quantity;
            Label_Lure.text = value.ToString();
            
            // The marker shows when five or fewer lures are left.
            if (value > 5)
            {
                red_lure.SetActive(false);
            }
            else
            {
                red_lure.SetActive(true);
            }
        }
        
        // 로드 수리 요청 1회에 10% 줄어드는 원리를 이용            
        repairLow = Mathf.CeilToInt(rodData.CurMaxDuration * 0.1f);
        // The threshold is the ceiling of 10% of the maximum: a maximum of 95 gives 9.5, rounded
        // up to 10, so a duration of 10 or less shows the marker.
        if (rodData.CurDuration <= repairLow)
        {
            red_rod.SetActive(true);
        }
        else 
        {
            red_rod.SetActive(false);
        }
        
        // 라인 수리 요청 1회에 10% 줄어드는 원리를 이용
        repairLow = Mathf.CeilToInt(lineData.CurMaxDuration * 0.1f);
        // The same rule applies to the line: a maximum of 100 flags a duration of 10 or below.
        if (lineData.CurDuration <= repairLow)
        {
            red_line.SetActive(true);
        }
        else 
        {
            red_line.SetActive(false);
        }
        
        for (int i = 0; i < reel_grp.Length; i++)
        {
            // Only the child whose index equals reelSkinType stays active; a skin type outside the
            // array leaves every reel hidden.
            if (SettingData.Instance().reelSkinType != i)
            {
                reel_grp[i].SetActive(false);
            }
            else
            {
                reel_grp[i].SetActive(true);
            }
        }
        
        // 수리비용
        int[] lowCost  = RF2UI_Control.instance().GetRodRepairCost(rodData);
        int[] lineCost = RF2UI_Control.instance().GetLineRepairCost(lineData);
        // Only the first element of each cost array is summed, and the total is kept in mCoinValue
        // for the repair button.
        mCoinValue = lowCost[0] + lineCost[0];
        Label_Coin_Cost.text = mCoinValue.ToString();

        // 보유코인
        m_iMyCoin = (int)Player.Instance().Coins;
        Label_My_Coin.text = m_iMyCoin.ToString();
        
        // BattleUI may not exist, so quest info is refreshed only when it is present.
        if (BattleUI.Instance() != null)
        {
            BattleUI.Instance().SetQuestInfo();
        }
    }
    
    static Dictionary<string, int> la;
    int mCoinValue;
    
    // 시설보기 기능 셋업
    public void SetPreView ()
    {

        // Plays the arrow tween forward only when the stored preview flag is false; when it is
        // true, the arrow is left as it is.
        if (Player.Instance().IsShowEquipMentPreView) 
        {
        }
        else
        {
            BTN_arrow_Sprite.Play(true);
        }
    }
    //트위닝 완료시 호출되는 함수

    public void TweenEnd_Arrow(GameObject go)
    {

        // The flag comes from the arrow's final orientation: an exact Z rotation of 0 stores
        // false, and any other angle stores true.
        if (go.transform.localEulerAngles.z == 0f)
        {
            Player.Instance().IsShowEquipMentPreView = false;
        }
        else
        {
            Player.Instance().IsShowEquipMentPreView = true;
        }
    }

    public void OnClickBTN_AllRepair(GameObject go)
    {
        // Dispatches on the clicked object's name; unmatched names do nothing.
        switch (go.name)
        {
            case "220_2_0_orange_btn":
            case "220_2_0_blue_btn":
                // A zero or negative total skips the coin check and goes straight to popup 29.
                if (this.mCoinValue > 0)
                {
                    // The negated total is passed to the player's coin check. On success the rod
                    // id, the line id and the total go to the popup control before the repair
                    // popup opens; on failure popup 27 offers a yes/no choice.
                    if (Player.Instance().Change_Coins_Check(-this.mCoinValue))
                    {
                        RF2UI_Control.instance().popup_control.SetAllRepairValue_Coin((int)Player.Instance().Inventory.GetEquipRodData().id,
                            (int)Player.Instance().Inventory.GetEquipLineData().id,
                            this.mCoinValue);
                        RF2UI_Control.instance().popup_control.ShowRepairPopup(99, this.mCoinValue);
                    }
                    else
                    {
                        // 구매하러 가시겠습니까?
                        RF2UI_Control.instance().popup_control.ShowGeneralPopup(27,
                            RF2UI_Popup_Control.PopupType.PB_YESNO);
                    }
                }
                else
                {
                    // 수리할 아이템이 없습니다
                    RF2UI_Control.instance().popup_control.ShowGeneralPopup(29,
                        RF2UI_Popup_Control.PopupType.PB_OK);
                }
                break;
            case "RepairByTutorial_btn":
                // Handled only while tutorial 6 is playing; otherwise the click does nothing.
                if (TutorialMgr.Instance().IsPlayingTutorial(6))
                {
                    if (this.mCoinValue == 0)
                    {
                        // 튜토리얼 인디게이터 버튼 눌러야 넘어감
						TutorialMgr.Instance().NextStep();
						// Two steps are advanced when there is nothing to repair.
						TutorialMgr.Instance().NextStep();
						RF2UI_Control.instance().popup_control.ShowGeneralPopup(29, RF2UI_Popup_Control.PopupType.PB_OK);
                    }
                    else
                    {
                        RF2UI_Control.instance().popup_control.SetAllRepairValue_Coin((int)Player.Instance().Inventory.GetEquipRodData().id,
                            (int)Player.Instance().Inventory.GetEquipLineData().id, 0);
                        RF2UI_Control.instance().popup_control.ShowRepairPopup(99, 0);
                    }
                }
                break;
            case "equip_slot_1":
                ShopInvenMgr.Instance.ShowMyInven(ItemType.ROD);
                break;
            case "equip_slot_2":
                // Slot 2 opens the lure inventory and slot 3 opens the line inventory.
                ShopInvenMgr.Instance.ShowMyInven(ItemType.LURE);
                break;
            case "equip_slot_3":
                ShopInvenMgr.Instance.ShowMyInven(ItemType.LINE);
                break;
            case "equip_slot_4":
                ShopInvenMgr.Instance.ShowMyInven(ItemType.LIFE8);
                break;
            case "220_2_0_plus_btn":
				RF2UI_Control.instance().ShowRechargeCoin();
                break;
        }
    }
} // end EquipmentWindow
