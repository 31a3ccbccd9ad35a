using UnityEngine;

/// <summary>
/// Logs Awake, OnEnable and OnDisable so the object's lifecycle order shows in the console.
/// </summary>
public class Test : MonoBehaviour
{
	// Use this for initialization
	void Start ()
    {
    }
	// Update is called once per frame
	void Update ()
    {
	
	}

    void Awake()
    {
        Debug.Log("AAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAA"); 
    }

    void OnEnable()
    {
        Debug.Log("EEEEEEEEEEEEEEEEEEEEEEEEEEEEEEEEEEEEEEE");
    }

    void OnDisable()
    {
        Debug.Log("DDDDDDDDDDDDDDDDDDDDDDDDDDDDDDDDDDDDDDD");
    }   

}
