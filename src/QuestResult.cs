/*
 * Fills the quest result panel from the quest data that the main quest manager reports as the
 * result: quest number, stars, reward, next-stage buttons, a new-content notice and a sound.
 * SetInfo drives all of it, and CheckNewContent and PlaySound run at its end. Quest IDs shown to
 * the player are offset by 1000, so ID 1005 displays as 5.
 */
using UnityEngine;

public class QuestResult : MonoBehaviour 
{
    public UILabel labQuestNumber;

    public GameObject[] goStars;

    public UILabel labGetTxt;
    public UILabel labGetAllTxt;

    public GameObject goRewardItem;
    public GameObject[] goRewardIcons;
    public UILabel labRewardCount;

    public GameObject goRewardMap;
    public UISprite sprRewardMap;
    public UILabel labRewardMapTxt;

    public GameObject goTwoBtn;
    public GameObject[] goButtonStars;
    public UILabel labNextStageNumTwo;

    public GameObject goOneBtn;
    public UILabel labNextStageNumOne;

    public GameObject goCloseBtn;
    public GameObject goCloseBtnInTwo;

    public GameObject goNextStageBtn;

    

    QuestData mQuestData;

    public AudioSource mAudio;

    public GameObject goNewContent;
    public Transform trNewContentGrp;
    public UILabel labNewContentOpen;
    public UILabel labNewContent;

    public void SetInfo(int questNumber)
    {
        mQuestData = RF2UI_Control.instance().mainQuest_Mamanger.GetResultQuestData();
        labQuestNumber.text = (mQuestData.questID - 1000).ToString();

        for (int i = 0; i < goStars.Length; i++){
            goStars[i].SetActive(false);
        }

        // isAllGet marks that no more stars remain for this quest, and it chooses between the
        // single next-stage button layout and the two-button layout below.
        bool isAllGet = false;
        // Type 3 quests use their own star objects: index 4 once cleared at least once, index 3
        // otherwise.
        if (mQuestData.qType == 3){
            if (mQuestData.endCount > 0){
                goStars[4].SetActive(true);
                isAllGet = true;
            }else{
                goStars[3].SetActive(true);
            }
        }else{
            // Other types clamp the clear count to three and light a single star object for it,
            // e.g. endCount 5 lights goStars[2] and counts as all-got, while endCount 0 lights
            // nothing.
            int endCount = mQuestData.endCount;
            if (endCount >= 3){
                endCount = 3;
                isAllGet = true;
            }
            if (endCount > 0){
                goStars[endCount - 1].SetActive(true);
            }
        }

        labGetTxt.gameObject.SetActive(!isAllGet);
        labGetAllTxt.gameObject.SetActive(isAllGet);


        int rewardID = mQuestData.rewardID;
        int rewardCount = mQuestData.rewardCount;

        // Reward 7 unlocks a map, and rewardCount then holds the map number used for the sprite
        // and map name rather than a quantity.
        if (rewardID == 7){
            goRewardItem.SetActive(false);
            goRewardMap.SetActive(true);

            sprRewardMap.spriteName = "stage_" + rewardCount;
            labRewardMapTxt.text = "["+ RF2UI_Control.instance().m_SourceTextData.Get_MapName(rewardCount)+ "] 낚시터 잠금해제!!";
        }else if (rewardID <= 3){
            goRewardItem.SetActive(true);
            goRewardMap.SetActive(false);

            for (int i = 0; i < goRewardIcons.Length; i++){
                if (i == rewardID)
                    goRewardIcons[i].SetActive(true);
                else
                    goRewardIcons[i].SetActive(false);
            }
            labRewardCount.text = "X " + rewardCount.ToString();
        }else{
            goRewardItem.SetActive(false);
            goRewardMap.SetActive(false);
        }
     
        int nextQuestNum = RF2UI_Control.instance().mainQuest_Mamanger.GetNextQuest(questNumber);

        // Every button group is hidden first so that only the layout chosen below stays visible.
        goTwoBtn.SetActive(false);
        goOneBtn.SetActive(false);

        goCloseBtn.SetActive(false);
        goCloseBtnInTwo.SetActive(false);
        goNextStageBtn.SetActive(false);

        if (isAllGet){
            // A next-quest number of zero or less means there is no next quest, so only a close
            // button is offered.
            if (nextQuestNum <= 0){
                goCloseBtn.SetActive(true);
            }else{
                goOneBtn.SetActive(true);
                labNextStageNumOne.text = (nextQuestNum - 1000).ToString();
            }
        }else{
            if (nextQuestNum <= 0){
                goCloseBtnInTwo.SetActive(true);
            }else{
                goNextStageBtn.SetActive(true);
                labNextStageNumTwo.text = (nextQuestNum - 1000).ToString();
            }

            goTwoBtn.SetActive(true);

            
            // The button stars preview one more than the current count, e.g. endCount 1 turns on
            // the first two goButtonStars.
            int starCount = mQuestData.endCount + 1;

            for (int i = 0; i < goButtonStars.Length; i++)
            {
                goButtonStars[i].SetActive((i < starCount));
            }
        }

        PlaySound();

        CheckNewContent(mQuestData.questID, mQuestData.endCount);
    }

    void CheckNewContent(int qID, int endCount)
    {
        bool bFirst = false;

        // The notice appears only on the first clear, when endCount is exactly 1, and only for the
        // listed quest IDs, each mapped to its own localized string.
        if (endCount == 1)
        {
            if (qID == 1003)
            {// 애완동물
                labNewContent.text = RF2UI_Control.instance().m_UI_SystemFont.GetLocalString(23);
                bFirst = true;
            }
            else if (qID == 1010)
            {// 변종
                labNewContent.text = RF2UI_Control.instance().m_UI_SystemFont.GetLocalString(24);
                bFirst = true;
            }
            else if (qID == 1020)
            {// 유물가챠
                labNewContent.text = RF2UI_Control.instance().m_UI_SystemFont.GetLocalString(25);
                bFirst = true;
            }
            else if (qID == 1040)
            {// 물고기 BIG사이즈.
                labNewContent.text = RF2UI_Control.instance().m_UI_SystemFont.GetLocalString(26);
                bFirst = true;
            }
            else if (qID == 1025)
            {// 레벨 20
                labNewContent.text = RF2UI_Control.instance().m_UI_SystemFont.GetLocalString(27);
                bFirst = true;
            }
        }

        if (bFirst)
        {
            labNewContentOpen.text = RF2UI_Control.instance().m_UI_SystemFont.GetLocalString(28);
            // The group is repositioned each time before the notice is shown.
            trNewContentGrp.localPosition = new Vector3(0, -130, 0);
            goNewContent.SetActive(true);
        }
        else
        {
            goNewContent.SetActive(false);
        }
    }

    void PlaySound()
    {
        // Volume is read from settings at play time, so a changed setting applies from the next
        // result.
        mAudio.volume = SettingData.Instance().soundVolume;
        mAudio.Play();
    }
}
