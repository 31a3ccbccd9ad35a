/*
 * Switches which of five reel and handle sprite variants are visible, and forwards alpha, scale
 * and rotation to them. reelObject_grp[0] holds the reel sprites and [1] the handle. Each has an
 * idle group and a flick group, whose children are named with a two-digit index from Reel_00 to
 * Reel_04. The skin type is read from settings in Awake and remembered for SetNomalSkin.
 */
using UnityEngine;


public class ReelSkin : MonoBehaviour {

    public int skinType;
    
    public GameObject[] reelObject_grp;

	// Use this for initialization
    void Awake()
    {
        skinType = SettingData.Instance().reelSkinType;
        SetSkin(skinType);
    }
	void Start () 
    {
	
	}

    public void SetSkin(int type)
    {
        skinType = type;
        // Only the idle child matching type is shown, and every flick child is hidden; a type
        // outside 0 to 4 leaves no idle child visible.
        for(int i = 0; i < 5; i++)
        {
            if (i != type)
            {
                reelObject_grp[0].transform.Find("Reel_Idle").Find("Reel_0"+i).gameObject.SetActive(false);
                reelObject_grp[1].transform.Find("Handle_Idle").Find("Handle_0"+i).gameObject.SetActive(false);
            }
            else
            {
                reelObject_grp[0].transform.Find("Reel_Idle").Find("Reel_0"+i).gameObject.SetActive(true);
                reelObject_grp[1].transform.Find("Handle_Idle").Find("Handle_0"+i).gameObject.SetActive(true);
            }

            reelObject_grp[0].transform.Find("Reel_Flick").GetChild(i).gameObject.SetActive(false);
            reelObject_grp[1].transform.Find("Handle_Flick").GetChild(i).gameObject.SetActive(false);
        }
        
    }

    public void SetChanceSkin()
    {
        // Shows the matching flick child but leaves the idle children as SetSkin set them; SetSkin
        // finds flick children by index, while this finds them by name.
        for(int i = 0; i < 5; i++)
        {
            if (i != skinType)
            {
                reelObject_grp[0].transform.Find("Reel_Flick").Find("Reel_0"+i).gameObject.SetActive(false);
                reelObject_grp[1].transform.Find("Handle_Flick").Find("Handle_0"+i).gameObject.SetActive(false);
            }
            else
            {
                reelObject_grp[0].transform.Find("Reel_Flick").Find("Reel_0"+i).gameObject.SetActive(true);
                reelObject_grp[1].transform.Find("Handle_Flick").Find("Handle_0"+i).gameObject.SetActive(true);
            }
        }
    }

    public void SetNomalSkin()
    {
        SetSkin(skinType);
    }

    
    public void SetReelEnable(bool bShow)
    {
        // Showing, hiding and scaling act on the parent shared by the reel group.
        reelObject_grp[0].transform.parent.gameObject.SetActive(bShow);
    }

    public void SetReelScale(Vector3 mScale)
    {
        reelObject_grp[0].transform.parent.localScale = mScale;
    }

    public void SetRotateReel(Vector3 mRotate)
    {
        // Rotate is relative and adds to the handle's current angle, whereas SetReelEulerAngles
        // below sets the angle absolutely.
        reelObject_grp[1].transform.Rotate(mRotate);
    }

    public void SetReelEulerAngles(Vector3 mEulerAngles)
    {
        reelObject_grp[1].transform.eulerAngles = mEulerAngles;
    }



    public void SetReelAlpha(float mAlpha)
    {
        // Sets alpha on all twenty sprites, visible or not, so a later skin switch keeps the
        // current alpha.
        for(int i = 0; i < 5; i++)
        {
            reelObject_grp[0].transform.Find("Reel_Idle").Find("Reel_0"+i).gameObject.GetComponent<UISprite>().alpha = mAlpha;
            reelObject_grp[1].transform.Find("Handle_Idle").Find("Handle_0"+i).gameObject.GetComponent<UISprite>().alpha = mAlpha;
            reelObject_grp[0].transform.Find("Reel_Flick").GetChild(i).GetComponent<UISprite>().alpha = mAlpha;
            reelObject_grp[1].transform.Find("Handle_Flick").GetChild(i).GetComponent<UISprite>().alpha = mAlpha;
        }
    }
    
}
