/*
 * Loads one language's JSON text table from Resources and hands out UI strings from it.
 * changeSourceTextData parses the file into the root dictionary and copies four of its arrays into
 * lists. Most getters then read a key from root, while map, time, rank and equipment texts are
 * looked up by position in those lists. Start runs the load once, and GetAlarmMsg also runs it on
 * demand. Some getters put numbers or names in place of marker characters in the text.
 */
using UnityEngine;
using System.Collections;
using JsonFx.Json;
using System.Collections.Generic;
using System.Linq;


public class SourceTextData : MonoBehaviour
{
    /// <summary>
    /// Holds every top-level key of the parsed JSON. Indexing it with a key the file lacks throws
    /// KeyNotFoundException.
    /// </summary>
    private Dictionary<string, object> root;
    /// <summary>
    /// These lists are positional copies of JSON arrays. Getters index them directly, so an
    /// out-of-range index throws ArgumentOutOfRangeException.
    /// </summary>
    private List<object> dicTxtMapName;
    private List<object> dicTxtTimeName;
    private List<object> dicTxtRankName;

    private List<object> dicTxtEquip;        

    public SourceTextData()
    {
        
    }

    /// <summary>
    /// Reloads every text for the current AppLanguage. It must run before any getter, since root
    /// and the lists stay null until then. A language whose file is absent reads the English
    /// file; a missing MapName, TimeFormat, RankName or EquipTxt array throws here.
    /// </summary>
    public void changeSourceTextData()
    {
        //휴대폰 언어설정에 맞게 메모리에 들고있음.
        TextAsset nameData = Resources.Load("Data/SourceText/" + GlobalData.langStrPath[GlobalData.AppLanguage]) as TextAsset;
        // The "as" cast yields null when no asset exists at the language path, which sends the
        // load to the EN file.
        if (nameData == null)
            nameData = Resources.Load("Data/SourceText/EN") as TextAsset;
        //이걸 Dictionary 형태로 파싱
        root = JsonReader.Deserialize(nameData.ToString()) as Dictionary<string, object>;        

        //바꾼 언어에 있는 맵이름 읽어와서 리스트에 세팅
        dicTxtMapName = ((IEnumerable)root["MapName"]).Cast<object>().ToList();
        // Cast and ToList copy each array element into a List so the getters can index it by
        // position.
        dicTxtTimeName = ((IEnumerable)root["TimeFormat"]).Cast<object>().ToList();        
        dicTxtRankName = ((IEnumerable)root["RankName"]).Cast<object>().ToList();

        dicTxtEquip = ((IEnumerable)root["EquipTxt"]).Cast<object>().ToList();
    }

    
    // Use this for initialization
    void Start () {
        changeSourceTextData();
    }

    public string GetFishTankLevel(int level)
    {
        // The key is built by concatenation, so level 3 reads "FishTankUpgradeLabel3".
        return root["FishTankUpgradeLabel" + level].ToString();
    }

    public string Get_Tacklebox_name(int idx)
    {        
        // The entry is one string with newline-separated names. Idx 1 returns the second line, and
        // an idx past the last line throws IndexOutOfRangeException.
        return root["Tacklebox_name"].ToString().Split('\n')[idx];
    }

    public string Get_GoFishing(int costValue, string mRank, string mUnlockRank)
    {
        string TextValue = root["GoFishing"].ToString();

        // The replacements run in this order, so text inserted for "#" is itself scanned for "*"
        // and "$" in the next two steps.
        TextValue = TextValue.Replace("#", mRank.ToString());
        TextValue = TextValue.Replace("*", mUnlockRank.ToString());
        // Every "$" becomes the cost, so a cost of 500 turns "$" into "500".
        TextValue = TextValue.Replace("$", costValue.ToString());
        return TextValue;
    }

    public string Get_Login_Facebook()
    {
        // The ServerFBStateAD value from GlobalData picks the login text. 0 selects the
        // LoginFacebook_ios entry, and any other value selects LoginFacebook.
        int AD = GlobalData.Instance().ServerFBStateAD;
        if (AD == 0) //로컬 팝업 테스트 : AD가 0이면 
            return root["LoginFacebook_ios"].ToString();
        return root["LoginFacebook"].ToString();
    }

    public string Get_Login_Guest()
    {
        return root["LoginGuest"].ToString();
    }

    public string Get_Purchase()
    {
        return root["Purchase"].ToString();
    }

    public string Get_Recommend()
    {
        return root["Recommend"].ToString();
    }

    public string Get_RecommendStr()
    {
        return root["RecommendStr"].ToString();
    }

    public string Get_Repair_Bucks(int costValue )
    {
        string TextValue = root["RepairBucks"].ToString();
        // Every "#" in the entry is replaced, so a cost of 120 turns "#" into "120".
        TextValue = TextValue.Replace("#", costValue.ToString());
        return TextValue;
    }

    public string Get_Repair_Coins(int costValue)
    {
        string TextValue = root["RepairCoins"].ToString();
        TextValue = TextValue.Replace("#", costValue.ToString());
        return TextValue;
    }

    public string Get_RewardWindow_TitleLabel()
    {
        return root["RewardTitle_Label"].ToString();
    }
    public string Get_RewardWindow_Label1()
    {
        return root["RewardLabel1"].ToString();
    }

    public string Get_RewardWindow_Label2()
    {
        return root["RewardLabel2"].ToString();
    }

    public string Get_STR()
    {
        return root["STR"].ToString();
    }

    public string Get_TEN()
    {
        return root["TEN"].ToString();
    }

    public string Get_OnlyTacklebox()
    {
        return root["OnlyTacklebox"].ToString();
    }

    public string Get_ICOSTH()
    {
        return root["IncreasedChanceOfSetTheHook"].ToString();
    }

    public string Get_IRP()
    {
        return root["IncreasedReelPerformance"].ToString();
    }

    public string Get_SetTheHookTime()
    {
        return root["SetTheHookTime"].ToString();
    }
    public string Get_ItemGet()
    {
        return root["ItemGet"].ToString();
    }

    public string Get_Free()
    {
        return root["Free"].ToString();
    }

    public string Get_UnknownText()
    {
        return root["UnknownText"].ToString();
    }

    public string Get_MainQuest()
    {
        return root["MainQuest"].ToString();
    }

    public string Get_SubQuest()
    {
        return root["SubQuest"].ToString();
    }

    public string Get_BuyItem()
    {
        return root["BuyItem"].ToString();
    }

    public string Get_Rate_0()
    {
        return root["Rate_0"].ToString();
    }
    public string Get_Rate_1()
    {
        return root["Rate_1"].ToString();
    }
    public string Get_Rate_2()
    {
        return root["Rate_2"].ToString();
    }
    public string Get_Rate_3()
    {
        return root["Rate_3"].ToString();
    }
    public string Get_Rate_4()
    {
        return root["Rate_4"].ToString();
    }

    public string GetAlarmMsg()
    {
        // A server reply at the start can set the energy alarm before Start has loaded the texts.
        if (root == null)
            changeSourceTextData();
        return root["Alarm"].ToString();
    }

    public string GetTournamentAlarmMsg()
    {
        return root["Alarm_Contest"].ToString();
    }
    
    public string GetGotchaAlarmMsg()
    {
        return root["Alarm_Gacha"].ToString();
    }

    public string GetLbs()
    {
        // When the weight unit is LBS, this returns the fixed "Lbs" instead of the language's
        // entry.
        if (SettingData.Instance().unitWeight == SettingData.Weight_UNIT.LBS)
            return "Lbs";
        else
            return root["Lbs"].ToString();
    }
    public string GetFt()
    {
        // When the distance unit is FT, this returns the fixed "ft". Any other unit reads the
        // language's "Ft" entry.
        if (SettingData.Instance().unitDistance == SettingData.Distance_UNIT.FT)
            return "ft";
        else
            return root["Ft"].ToString();
    }

    public string GetSyncError()
    {
        return root["SyncError"].ToString();
    }

    public string GetByBucks()
    {
        return root["By_Bucks"].ToString();
    }

    public string GetByCoins()
    {
        return root["By_Coin"].ToString();
    }

    public string GetModeName(int mode)
    {
        string name = string.Empty;
        // Only 0 maps to the normal mode name. Every other value, negatives included, maps to the
        // expert name.
        if (mode == 0)
        {
            name = root["Mode_Normal"].ToString();
        }
        else
        {
            name = root["Mode_Expert"].ToString();
        }
        return name;
    }

    public string Get_MapNameOrg(int idx)
    {
        
        // Map ids start at 101, so 101 maps to index 0 and 104 maps to index 3. Ids below 101
        // clamp to the first name.
        int realidx = idx - 101;
        if (realidx < 0)
            realidx = 0;

        return dicTxtMapName[realidx].ToString();
    }

    //맵에 대한 고유번호 101~104 들어옴, ui 표시용 맵이름에 관련 된 함수임.
    public string Get_MapName(int idx)
    {
        int realidx = idx - 101;
        if (realidx < 0)
            realidx = 0;

        return dicTxtMapName[realidx].ToString();
    }

    public string Get_MapName(int idx, int mode)
    {

        // This gives the same index as the one-argument overload, for example 102 maps to 1.
        int realidx = idx - 101;
        if (realidx < 0)
            realidx = 0;

        return dicTxtMapName[realidx].ToString();
    }

    public string Get_TimeName(int kind)
    {
        // Kind is used as a raw index with no offset or clamp, so kind 0 is the first TimeFormat
        // entry.
        return dicTxtTimeName[kind].ToString();
    }

    public string Get_RankName(int lv)
    {
        // Lv indexes RankName directly. Lv 0 returns the first rank name, and a negative lv
        // throws.
        return dicTxtRankName[lv].ToString();
    }



    public string Get_EquipTxt(int kind)
    {
        // Kind indexes the EquipTxt array by position with no bounds check before the lookup.
        return dicTxtEquip[kind].ToString();
    }
   

    public string GetLevelTxt()
    {
        return root["Level"].ToString();
    }

    public string GetGotchaTime(string key)
    {
        // The "as string" cast returns null for a value that is not a string, where the other
        // getters would call ToString. A missing key still throws.
        return root[key] as string;
    }
}
