using UnityEngine;

/// <summary>
/// InitPlugin creates the Support instance only once, and later calls reuse it.
/// </summary>
public class kakaoPluginAOS : MonoBehaviour {
	
	static AndroidJavaClass jc = null;
	static Support ins;
	
	public static void InitPlugin()
	{
		if(ins == null)
		{
			ins = new Support();
		}
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
