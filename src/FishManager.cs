/*
 * Singleton that holds the fish or item currently in play: its id, its FishData and its scene
 * object. SelectFish looks up data by the given id, SelectGoldFish keeps the given id but looks up
 * the gold-fish event's base fish, and SelectItem keeps the passed data as it is. RestFishObject
 * destroys the object and clears the data, after which FishData returns null.
 */
using UnityEngine;

public class FishManager : MonoBehaviour 
{
    private static FishManager inst = null;

	public GameObject fishObject;
	public int fishId;
	
	private FishData fishData;
	
	private Transform 	childObject;
    private Vector3     startPos;

	public static FishManager Instance()
	{
		if(inst == null)
		{
			inst = GameObject.FindObjectOfType(typeof(FishManager)) as FishManager;
		}

		return inst;
	}

	public FishData FishData 
	{
		get { return fishData; }
	}
    public Vector3 StartPos
    {
        get { return startPos; }
        set { startPos = value; }
    }
    
    public void SelectFish (FishData data, Transform lure)
    {
        fishId      = (int)data.id;
        fishData    = GlobalData.Instance().GetFishDataOriginal(fishId);
        data.CloneData(fishData);
    }
	
	public void SelectGoldFish(FishData data)
	{
		fishId = (int)data.id;
		fishData = GlobalData.Instance().GetFishDataOriginal(EventManager.instance().mGoldFishEvent.mEventBaseFishID);
		data.CloneData(fishData);
	}

    public void SelectItem (FishData item, Transform lure)
    {
        fishId = (int)item.id;
        fishData = item;
    }
    
    public void SetItemObject (Transform lure)
    {

    }
    
    public void ShowFishObject (bool bShow)
    {
        FishMaterial fishTextrue = fishObject.GetComponent<FishMaterial>();
        fishTextrue.body.GetComponent<Renderer>().enabled = bShow;
        fishTextrue.fin.GetComponent<Renderer>().enabled = bShow;

        // When showing, a child without an Animation is left untouched; otherwise it gets gravity
        // and its animation stops. Hiding changes only the renderers.
        if (bShow)
        {
            // 현재 트로피 1개밖에 없다고 함, 파생을 늘린다면 유지보수 측면보다 if문 하나 드가더라도 일일이 체크로 바꿔주는게 맞을 듯
            if (childObject.GetComponent<Animation>() == null)
            {
                return;
            }
            
            childObject.GetComponent<Rigidbody>().useGravity = true;
            childObject.GetComponent<Animation>().Stop();
        }
    }
    
    public void RestFishObject ()
    {
        if (fishObject != null)
        {
            // The child is moved under the fish object first, so it is destroyed along with it.
            childObject.parent = fishObject.transform;
            Destroy(fishObject);
        }
        
        fishData = null;
        fishObject  = null;
    }

}
